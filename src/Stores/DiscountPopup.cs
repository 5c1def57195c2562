/*
 * The popup hides itself in Start and is shown again by Open. The Instance getter searches the
 * scene only until Start caches it, because FindObjectOfType skips inactive objects and would miss
 * the hidden popup.
 */
using UnityEngine;

namespace Stores
{
    /// <summary>
    /// The garage's discount offer, opened when the server has one.
    /// </summary>
    public class DiscountPopup : MonoBehaviour
    {
        static DiscountPopup _instance;

        public static DiscountPopup Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<DiscountPopup>();
                }
                return _instance;
            }
        }

        void Start()
        {
            _instance = this;
            gameObject.SetActive(false);
        }

        public void Open()
        {
            gameObject.SetActive(true);
        }
    }
}
