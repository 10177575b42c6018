/*
 * A dialog offering up to three shape buttons. Show stores the callback and sets which buttons are
 * visible. A click on a shape hides the dialog and then passes that shape's name to the callback,
 * while the close button only hides it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChooseGameShapeDialog : MonoBehaviour
{
    // Each shape's button is named <shape>Button; the shape prefixes the game type in the game scene names
    static readonly string[] shapes = { "Cube", "Sphere", "Fixed" };

    Action<string> shapeChosen;

    void Awake()
    {
        foreach (string shape in shapes)
        {
            string chosen = shape;

            transform.FindAnyChild<Button>(shape + "Button").onClick.AddListener(() =>
            {
                GetComponent<TweenDialog>().HideDialog();

                // The callback is set only by Show, so the buttons are meant to be clicked after
                // Show.
                shapeChosen(chosen);
            });
        }

        transform.FindAnyChild<Button>("CloseButton").onClick.AddListener(() =>
        {
            GetComponent<TweenDialog>().HideDialog();
        });
    }

    void Start()
    {
        // Start runs after Awake has wired the buttons, so the dialog begins hidden but ready.
        gameObject.SetActive(false);
    }

    public void Show(Action<string> shapeChosen, bool cube, bool sphere, bool fixedCube)
    {
        this.shapeChosen = shapeChosen;

        transform.FindAnyChild<Button>("CubeButton").gameObject.SetActive(cube);
        transform.FindAnyChild<Button>("SphereButton").gameObject.SetActive(sphere);
        transform.FindAnyChild<Button>("FixedButton").gameObject.SetActive(fixedCube);

        GetComponent<TweenDialog>().ShowDialog();
    }
}
