/*
 * Stores the zoom value in PlayerPrefs (1 when unset) and applies each change through
 * GameManager.SetZoom. sliding is true while the slider is pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ZoomSlider : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public static bool sliding;

    void Awake()
    {
        Slider slider = GetComponent<Slider>();

        // This is set before the listener is added, so loading the value neither saves it nor
        // calls SetZoom.
        slider.value = GetZoomValue();

        slider.onValueChanged.AddListener((float value) =>
        {
            PlayerPrefs.SetFloat("ZoomValue", value);

            GameManager.SetZoom(value);
        });
    }

    public static float GetZoomValue()
    {
        return PlayerPrefs.GetFloat("ZoomValue", 1f);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        sliding = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        sliding = false;
    }
}
