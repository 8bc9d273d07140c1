/*
 * Lets a child object set its parent UI element's scale to upScale, 1.2 on each axis by default
 * and editable in the Inspector, and back to 1.
 */
using UnityEngine;

namespace Com.Peltaria.Ludo.GamePlay
{
    public class PowerUpScaler : MonoBehaviour
    {
        [SerializeField]
        Vector3 upScale = Vector3.one * 1.2f;

        public void ScaleBack()
        {
            gameObject.transform.parent.GetComponent<RectTransform>().localScale = Vector3.one;
        }

        public void ScaleUp()
        {
            gameObject.transform.parent.GetComponent<RectTransform>().localScale = upScale;
        }
    }
}
