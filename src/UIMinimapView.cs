using UnityEngine;
using UnityEngine.UI;

public class UIMinimapView : MonoBehaviour
{
    [SerializeField]
    private Camera minimapCamera;

    [SerializeField]
    private RawImage rawImage;

    private RenderTexture renderTexture;

    private void Awake()
    {
        // The camera draws into a 512x384 texture with a 16-bit depth buffer, and the RawImage
        // shows that same texture.
        renderTexture = new RenderTexture(512, 384, 16);
        minimapCamera.targetTexture = renderTexture;
        rawImage.texture = renderTexture;
    }

    private void OnDestroy()
    {
        // A texture made in code is not freed with the view, so it goes with it here.
        Destroy(renderTexture);
    }
}
