/*
 * Slides a button and a linked panel between a hidden and a shown position over half a second,
 * turning the button and cross-fading its image with a second button's image. Start caches both
 * endpoints, keeping the panel at its starting offset from the button. Slide picks a direction
 * from the button's current rotation and starts one of two mirror-image coroutines. The isMoving
 * flag stays set for the whole animation, so further Slide calls are ignored until it ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SlideInOutButtonScript : MonoBehaviour
{

    public Vector3 hiddenPosition = Vector3.zero;
    public Vector3 shownPosition = Vector3.zero;
    public GameObject panel;
    Vector3 panelOffset;
    Vector3 panelHiddenPosition = Vector3.zero;
    Vector3 panelShownPosition = Vector3.zero;

    bool isMoving;
    Quaternion hiddenRot;
    Quaternion shownRot;

    Quaternion otherHiddenRot;
    Quaternion otherShownRot;

    Image inButtonImage;
    Image outButtonImage;

    public GameObject inButton;

    // Use this for initialization
    void Start()
    {
        // The hidden endpoint is wherever the button starts, so any inspector value for
        // hiddenPosition is overwritten; shownPosition keeps its inspector value.
        hiddenPosition = transform.position;
        // The panel keeps this same offset at both endpoints, so it moves in step with the button.
        panelOffset = panel.transform.position - transform.position;
        panelHiddenPosition = hiddenPosition + panelOffset;
        panelShownPosition = shownPosition + panelOffset;

        otherHiddenRot = Quaternion.Euler(new Vector3(0f, 0f, 180f));
        otherShownRot = Quaternion.Euler(new Vector3(0f, 0f, 360f));

        hiddenRot = transform.rotation;
        shownRot = Quaternion.Euler(new Vector3(0f, 0f, 180f));

        outButtonImage = GetComponent<Image>();
        inButtonImage = inButton.GetComponent<Image>();
    }

    public void Slide()
    {
        if (isMoving)
            return;

        // Only an exact zero rotation slides in; after SlideIn the rotation is 180 degrees about
        // z, so the next call slides out.
        if (transform.rotation.eulerAngles == Vector3.zero)
            StartCoroutine(SlideIn(.5f));
        else
            StartCoroutine(SlideOut(.5f));
    }

    IEnumerator SlideIn(float time)
    {
        isMoving = true;

        Color outColor = Color.white;
        Color inColor = Color.white;

        var elapsedTime = 0.0f;

        while (elapsedTime < time)
        {
            // Dividing by timeScale turns scaled time back into real time, so the half second
            // ignores slow motion: at timeScale 0.5, a 0.02 s frame gives deltaTime 0.01, and 0.01
            // / 0.5 adds 0.02.
            elapsedTime += Time.deltaTime / Time.timeScale;

            // On the last frame t can pass 1, but these Lerp calls clamp t, so no value
            // overshoots.
            var t = elapsedTime / time;

            transform.position = Vector3.Lerp(hiddenPosition, shownPosition, t);
            panel.transform.position = Vector3.Lerp(panelHiddenPosition, panelShownPosition, t);
            transform.rotation = Quaternion.Lerp(hiddenRot, shownRot, t);
            inButton.transform.rotation = Quaternion.Lerp(otherHiddenRot, otherShownRot, t);

            inColor.a = Mathf.Lerp(0f, 1f, t);
            inButtonImage.color = inColor;

            outColor.a = Mathf.Lerp(1f, 0f, t);
            outButtonImage.color = outColor;

            yield return null;
        }
        // The loop can end between frames, so the final values are set outright.
        transform.position = shownPosition;
        panel.transform.position = panelShownPosition;
        transform.rotation = shownRot;

        inColor.a = 1f;
        inButtonImage.color = inColor;

        outColor.a = 0f;
        outButtonImage.color = outColor;

        isMoving = false;
    }

    IEnumerator SlideOut(float time)
    {
        isMoving = true;

        // Starting from white resets the colour to full white, so only alpha carries the fade.
        Color outColor = Color.white;
        Color inColor = Color.white;

        var elapsedTime = 0.0f;

        while (elapsedTime < time)
        {
            elapsedTime += Time.deltaTime / Time.timeScale;

            var t = elapsedTime / time;

            transform.position = Vector3.Lerp(shownPosition, hiddenPosition, t);
            panel.transform.position = Vector3.Lerp(panelShownPosition, panelHiddenPosition, t);
            transform.rotation = Quaternion.Lerp(shownRot, hiddenRot, t);
            inButton.transform.rotation = Quaternion.Lerp(otherShownRot, otherHiddenRot, t);

            inColor.a = Mathf.Lerp(1f, 0f, t);
            inButtonImage.color = inColor;

            outColor.a = Mathf.Lerp(0f, 1f, t);
            outButtonImage.color = outColor;

            yield return null;
        }
        transform.position = hiddenPosition;
        panel.transform.position = panelHiddenPosition;
        transform.rotation = hiddenRot;

        inColor.a = 0f;
        inButtonImage.color = inColor;

        outColor.a = 1f;
        outButtonImage.color = outColor;

        isMoving = false;
    }
}
