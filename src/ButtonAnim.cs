/*
 * Makes a button pulse endlessly by scaling it from 1.05 times its size and back, ping-ponging
 * every 0.5 seconds.
 */
using UnityEngine;

public class ButtonAnim : MonoBehaviour
{

	void Start () {
		iTween.ScaleFrom(gameObject,iTween.Hash("scale", Vector3.one*1.05f,"time",0.5f,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.pingPong));
	}
	

}
