/*
 * Shows text in a GUI box just above this object for showTime seconds after ShowBubble sets it.
 * Update adds frame time while text is set and clears the text once the total passes showTime.
 * OnGUI draws the box only while text is set.
 */
using UnityEngine;

public class BubblePopup : MonoBehaviour
{
    public GUISkin skin;
    
    private float bubbleTime = 0.0f;
    public float showTime = 4.0f;
    private string str = "";
    
    private void OnGUI()
    {
        if(str != "")
        {
            GUI.skin = skin;

            GUIContent content = new GUIContent(str);

            Vector2 size = skin.GetStyle("Box").CalcSize(content);

            Vector3 pos = this.transform.position + new Vector3(0, 0.3f, 0);
            Vector3 screenPos = Camera.main.WorldToScreenPoint(pos);

            // A negative z means the point is behind the camera, so no box is drawn then.
            if(screenPos.x >= 0 && screenPos.x <= Screen.width &&
               screenPos.y >= 0 && screenPos.y <= Screen.height &&
               screenPos.z >= 0){
                // Screen coordinates start at the bottom-left but GUI coordinates start at the
                // top-left, so y is flipped.
                Vector2 realWinPosition = new Vector2(screenPos.x, Screen.height - screenPos.y);
                Vector2 guiPosition = GUIUtility.ScreenToGUIPoint(realWinPosition);
                Rect rect = new Rect(guiPosition.x, guiPosition.y, size.x + 5, size.y + 20);
                GUI.Box(rect, content);
            }
        }
    }
    
    private void Update()
    {
        if(str != "")
        {
            bubbleTime += Time.deltaTime;
            if(bubbleTime > showTime)
            {
                // Resetting the timer lets the next bubble start its count from zero.
                bubbleTime = 0;
                str = "";
            }
        }
    }
    
    private void ShowBubble(string str)
    {
        this.str = str;
    }
}
