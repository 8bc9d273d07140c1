/*
 * Shrinks a UI button while it is pressed and sets it back to full size when released. Both steps
 * run only while isActive is set and the Button on the same object is interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace Com.Peltaria.Common
{
    public class ButtonScale : MonoBehaviour,IPointerDownHandler, IPointerUpHandler
    {
        [SerializeField]
        Vector3 downScale = Vector3.one * 0.9f;
        public bool isActive = true;


        public void OnPointerDown(PointerEventData eventData)
        {
            if (isActive && GetComponent<Button>().interactable)
            {
                ScaleDown();
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (isActive && GetComponent<Button>().interactable)
            {
                ScaleUp();
            }
        }

        public void ScaleDown()
        {
            GetComponent<RectTransform>().localScale = downScale;
        }

        public void ScaleUp()
        {
            // Sets the scale to exactly one rather than to whatever scale the button had before it
            // was pressed.
            GetComponent<RectTransform>().localScale = Vector3.one;
        }
    }
}
