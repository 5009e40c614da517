/*
 * While the pointer is over this UI image, maps its position to a pixel of the image's texture. On
 * a left click it raises OnColorSelected with that pixel's colour. ColorEvent makes the
 * colour-carrying event serialisable for the Inspector.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;
using UnityEngine.Events;

[System.Serializable]
public class ColorEvent : UnityEvent<Color> { }
public class ColorPickerController : MonoBehaviour
{
    RectTransform ColorPickerRect;
    Texture2D ColorPickerTexture;
    public ColorEvent OnColorSelected;

    void Start()
    {
        ColorPickerRect = GetComponent<RectTransform>();
        ColorPickerTexture = (Texture2D)GetComponent<UnityEngine.UI.Image>().mainTexture;
    }
    void Update()
    {
        if (RectTransformUtility.RectangleContainsScreenPoint(ColorPickerRect, Input.mousePosition))
        {
            Vector2 localPoint;
            // A null camera suits a Screen Space Overlay canvas.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(ColorPickerRect, Input.mousePosition, null, out localPoint);

            float width = ColorPickerRect.rect.width;
            float height = ColorPickerRect.rect.height;
            // Moves the origin from the pivot to the corner. With a centred pivot in a 200-wide
            // rect, a point 10 left of centre becomes 90.
            localPoint += new Vector2(width * 0.5f, height * 0.5f);

            float x = Mathf.Clamp(localPoint.x / width, 0f, 1f);
            float y = Mathf.Clamp(localPoint.y / height, 0f, 1f);

            // For example, 0.75 across a 256-pixel texture gives column 191; the right edge, 255.
            int texX = Mathf.RoundToInt(x * (ColorPickerTexture.width - 1));
            int texY = Mathf.RoundToInt(y * (ColorPickerTexture.height - 1));

            // GetPixel needs the texture to be marked readable.
            Color selectedColor = ColorPickerTexture.GetPixel(texX, texY);

            // The colour is sampled on every frame the pointer is inside, but it is sent only on
            // the frame the left button goes down.
            if (Input.GetMouseButtonDown(0))
            {
                OnColorSelected?.Invoke(selectedColor);
            }
        }
    }

}
