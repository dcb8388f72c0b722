using UnityEngine;

/// <summary>
/// Copies the source renderer's texture, turned by 180 degrees, into a separate copy of the
/// destination texture every frame; the destination material shows that copy.
/// </summary>
public class TextureCopy : MonoBehaviour
{
    [SerializeField] public Renderer sourceObject; // Kaynak nesne (Renderer bileşeni olmalı)
    [SerializeField] public Renderer destinationObject; // Hedef nesne (Renderer bileşeni olmalı)
    private Texture2D sourceEditableTexture; // Düzenlenecek kopya doku
    private Texture2D destinationEditableTexture;
    void Start()
    {
        // Kaynak objenin düzenlenebilir bir kopyasını oluştur
        Texture2D originalSourceTexture = (Texture2D)sourceObject.material.mainTexture;
        // Both textures are duplicated so writing pixels never changes the shared texture assets.
        sourceEditableTexture = Instantiate(originalSourceTexture); // Kaynak dokunun düzenlenebilir bir kopyasını oluştur
        sourceEditableTexture.name = originalSourceTexture.name + "_Editable";

        // Hedef objenin düzenlenebilir bir ayna dokusu oluştur ve kaynak dokuyu aynala
        Texture2D originalDestinationTexture = (Texture2D)destinationObject.material.mainTexture;
        destinationEditableTexture = Instantiate(originalDestinationTexture); // Hedef dokunun düzenlenebilir bir kopyasını oluştur
        destinationEditableTexture.name = originalDestinationTexture.name + "_Editable";
        destinationObject.material.mainTexture = destinationEditableTexture;
    }
    void Update()
    {
        // Both textures must have the same width and height, or SetPixels gets a pixel count that
        // does not fit.
        Color[] flippedPixels = new Color[sourceEditableTexture.width * sourceEditableTexture.height];
        Color[] pixels = sourceEditableTexture.GetPixels();

        for (int y = 0; y < sourceEditableTexture.height; y++)
        {
            for (int x = 0; x < sourceEditableTexture.width; x++)
            {
                int originalIndex = y * sourceEditableTexture.width + x;
                // Reverses both axes: in a 4x2 texture, pixel (0,0) at index 0 lands at (3,1),
                // index 7.
                int flippedIndex = (sourceEditableTexture.height - 1 - y) * sourceEditableTexture.width + (sourceEditableTexture.width - 1 - x);
                flippedPixels[flippedIndex] = pixels[originalIndex];
            }
        }

        destinationEditableTexture.SetPixels(flippedPixels);
        // Apply uploads the changed pixels to the GPU; without it SetPixels shows nothing.
        destinationEditableTexture.Apply();
    }
}
