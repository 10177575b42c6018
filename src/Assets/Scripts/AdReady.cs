/*
 * Keeps a UI button clickable only while the serialized ad placement reports ready, re-checking
 * every quarter second while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdReady : MonoBehaviour
{
    [SerializeField]
    private string adPlacement;

    private Button button;

    private void Start()
    {
        button = GetComponent<Button>();
    }

    void OnEnable()
    {
        InvokeRepeating("SetInteractable", 0, 0.25f);
    }

    private void OnDisable()
    {
        CancelInvoke("SetInteractable");
    }

    private void SetInteractable()
    {
        button.interactable = Advertisement.IsReady(adPlacement);
    }
}
