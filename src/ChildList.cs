using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of sprite characters (digit strips): SetList shows one child Image per character of the
/// text, with the sprite the table holds for that character. Missing children are cloned from the
/// first one (or made), extra children are hidden.
/// </summary>
public class ChildList : MonoBehaviour
{
    public void SetList(string sText, Dictionary<string, Sprite> dtySp)
    {
        if (sText == null)
            sText = string.Empty;
        for (int i = 0; i < sText.Length; i++)
        {
            Transform trChild;
            if (i < transform.childCount)
            {
                trChild = transform.GetChild(i);
            }
            else if (transform.childCount > 0)
            {
                trChild = Instantiate(transform.GetChild(0).gameObject).transform;
                trChild.SetParent(transform, false);
            }
            else
            {
                trChild = new GameObject(i.ToString()).transform;
                trChild.gameObject.AddComponent<Image>();
                trChild.SetParent(transform, false);
            }
            trChild.gameObject.SetActive(true);
            Image img = trChild.GetComponent<Image>();
            Sprite sp;
            if (img != null && dtySp != null && dtySp.TryGetValue(sText[i].ToString(), out sp))
            {
                img.sprite = sp;
                img.SetNativeSize();
            }
        }
        for (int i = sText.Length; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
