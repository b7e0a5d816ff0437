using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Click listener added to any object: Get(go) adds it or returns the one there. A click from the
/// event system calls onClick with the object, unless it comes within fInterval seconds of the
/// last one passed on (a guard against double clicks).
/// </summary>
public class CustomEventTrigger : MonoBehaviour, IPointerClickHandler
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    private float m_fInterval;
    private float m_fLastClickTime = float.MinValue;

    public static CustomEventTrigger Get(GameObject go, float fInterval = 0f)
    {
        CustomEventTrigger trigger = go.GetComponent<CustomEventTrigger>();
        if (trigger == null)
            trigger = go.AddComponent<CustomEventTrigger>();
        trigger.m_fInterval = fInterval;
        return trigger;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (m_fInterval > 0f && Time.time - m_fLastClickTime < m_fInterval)
            return;
        m_fLastClickTime = Time.time;
        if (onClick != null)
            onClick(gameObject);
    }
}
