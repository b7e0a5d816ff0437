/*
 * Declares an empty MonoBehaviour type with no fields or methods.
 */
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class UIXSYDModelBase : MonoBehaviour
{
}
