/*
 * Drives one UI label that rises from a fixed world point: Init caches the components, sets the
 * text and the point, and Update reprojects the point to screen space each frame, adds an upward
 * offset growing by floatSpeed per second, and destroys the label once that offset passes
 * maxFloatDistance.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatyText : MonoBehaviour 
{
    public float floatSpeed;
    public float maxFloatDistance;
    
    Vector3 floatVector;

    bool shouldFloat;

    Transform thisTransform;
    RectTransform thisRectTransform;
    Text thisText;

	Vector3 originalPos;

    public void Awake()
    {
        if(thisText == null)
        {
            thisTransform = transform;
            thisRectTransform = GetComponent<RectTransform>();
            thisText = GetComponent<Text>();
        }
    }

    public void Update()
    {
        if (shouldFloat)
        {
            float moveAmount = floatSpeed * Time.deltaTime;
            floatVector.y += moveAmount;
			// The point is reprojected every frame so the label stays on it while the camera
			// moves.
			thisTransform.position = 
				Camera.main.WorldToScreenPoint(originalPos) + floatVector;

            if(floatVector.y > maxFloatDistance)
            {
                Destroy(gameObject);
            }
        }
    }

	public void Init (Vector3 worldPos, string text, bool shouldFloat)
    {
        thisTransform = transform;
        thisRectTransform = GetComponent<RectTransform>();
        thisText = GetComponent<Text>();

        this.shouldFloat = shouldFloat;

        thisText.text = text;

        originalPos = worldPos;
    }
}
