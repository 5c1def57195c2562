/*
 * Rebuilds an opaque color every frame from three sliders, whose values are used directly as the
 * red, green and blue channels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorPickerBySliders : MonoBehaviour
{
	public Color color;
	public Slider redSlider;
	public Slider greenSlider;
	public Slider blueSlider;

	public void Update()
	{
		color = new Color(redSlider.value, greenSlider.value, blueSlider.value);
	}
}
