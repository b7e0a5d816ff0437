/*
 * Drives an on-screen cursor sprite found under the "Mouse" child, and leaves the system cursor
 * visible only in the Windows editor. Start sets the sprite and its inner "Cent" part rocking with
 * endless yo-yo tweens. Callers move the sprite through UpdateCursorPos, or read and write its raw
 * anchored position.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MouseStyle : MonoBehaviour
{
    RectTransform rectMouse;
    RectTransform rectCent;
    Image mouseImage;
    public static MouseStyle instance; 

    Animator animator;
    void Awake()
    {
        instance = this;
        Transform mouse = transform.FindChild("Mouse");
        rectMouse = mouse.GetComponent<RectTransform>();
        animator = mouse.GetComponent<Animator>();
        rectCent = mouse.FindChild("Cent").GetComponent<RectTransform>();
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Cursor.visible = true;
        }
        else
        {
            Cursor.visible = false;
        }
    }
    void Start()
    {
        // The outer sprite swings to 130 degrees and back over 2.2s, while the inner part swings
        // to -90 in 1.1s, so the inner part makes two swings for each outer one.
        rectMouse.transform.DOLocalRotate(new Vector3(0, 0, 130), 2.2f, RotateMode.Fast).SetEase(Ease.InOutBack).SetLoops(-1, LoopType.Yoyo);
        rectCent.DOLocalRotate(new Vector3(0, 0, -90), 1.1f, RotateMode.Fast).SetEase(Ease.InOutBack).SetLoops(-1, LoopType.Yoyo);
    }

    public void MouseVisible(bool state)
    {
        Cursor.visible = state;
    }
    //设置准星位置
    public void UpdateCursorPos(Vector2 pos)
    {
        // The input is multiplied by the Constant rates, while SetCursorPos and GetCursorPos store
        // and return positions unscaled, so GetCursorPos after this call returns the scaled value.
        rectMouse.anchoredPosition = new Vector2(pos.x * Constant.Exe_Width_RealRate, pos.y * Constant.Exe_Height_RealRate);
        if (Input.GetMouseButtonDown(0))
        {
            animator.SetTrigger("click");
        }
    }
    /// <summary>
    /// 存储鼠标位置  鼠标位置直接存储为anchoredPosition
    /// </summary>
    public void SetCursorPos(Vector2 newPos)
    {
        rectMouse.anchoredPosition = newPos;
    }
    /// <summary>
    /// 取存储鼠标位置  位置已经保存在anchoredPosition中
    /// </summary>
    public Vector2 GetCursorPos()
    {
        return rectMouse.anchoredPosition;
    }
}
