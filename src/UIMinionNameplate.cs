/*
 * Fills a nameplate with name, level and health bar, and each frame turns it to face the way a
 * camera faces, optionally fading it with distance.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMinionNameplate : MonoBehaviour
{
    [SerializeField]
    private Text nameText;

    [SerializeField]
    private Text levelText;

    [SerializeField]
    private CanvasGroup canvasGroup;

    [SerializeField]
    private Image healthImage;

    [SerializeField]
    private Camera billboardCamera;

    [SerializeField]
    private bool alphaDistanceCamera = true;

    private void Awake()
    {
        if(billboardCamera == null)
        {
            billboardCamera = Camera.main;
        }
    }

    public void Initialise(string minionName, int level, float healthPercent)
    {
        nameText.text = minionName;
        levelText.text = level.ToString();
        // healthPercent scales the bar's width, so 1 is full and 0.5 half.
        healthImage.transform.localScale = new Vector3(healthPercent, 1f, 1f);
    }

    private void Update()
    {
        if (alphaDistanceCamera)
        {
            // Fully visible within 10 units of the camera's parent, gone beyond 25; at 17.5 alpha
            // is 0.5.
            canvasGroup.alpha = (1f - Mathf.InverseLerp(10f, 25f, Vector3.Distance(transform.position, billboardCamera.transform.parent.position)));
        }

        // Copies the camera's facing rather than aiming at its position, so every plate stays
        // parallel to the view.
        transform.LookAt(transform.position + billboardCamera.transform.rotation * Vector3.forward, billboardCamera.transform.rotation * Vector3.up);
    }
}
