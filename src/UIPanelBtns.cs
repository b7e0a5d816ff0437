/*
 * An empty MonoBehaviour whose constructor, Start and Update do nothing.
 */
using UnityEngine;
using DG.Tweening;

public class UIPanelBtns : MonoBehaviour
{
    public UIPanelBtns()
    {

    }

    public void Start()
    {
    }
    void Update()
    {
    }

}
