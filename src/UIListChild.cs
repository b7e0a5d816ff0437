/*
 * Lays out the active children side by side along x each time the object is enabled, so texts and
 * images read as one line.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 自动排列子集的位置 
/// </summary>
public class UIListChild : MonoBehaviour
{
    void OnEnable()
    {
        ListChild();
    }

    void ListChild()
    {
        int nCount = transform.childCount;
        float xPos = 0;
        for (int i = 0; i < nCount; i++)
        {
            RectTransform tr = transform.GetChild(i).GetComponent<RectTransform>();
            // Inactive children are skipped and take no space; children with neither Text nor
            // Image are skipped too, without moving the running x.
            if (tr.gameObject.activeSelf == false)
                continue;
            Text txt = tr.GetComponent<Text>();
            if (txt != null)
            {
                Vector2 v2 = tr.anchoredPosition;
                v2.x = xPos;
                tr.anchoredPosition = v2;
                xPos += txt.preferredWidth;
            }
            else
            {
                // An image is centred on its slot: after a 40-wide text and with a width of 20, it
                // sits at 50 and the next child starts at 60.
                Image img = tr.GetComponent<Image>();
                if (img != null)
                {
                    Vector2 v2 = tr.anchoredPosition;
                    float width = tr.sizeDelta.x;
                    v2.x = xPos + width*0.5f;
                    tr.anchoredPosition = v2;
                    xPos += width;
                }
            }
        }
    }
}
