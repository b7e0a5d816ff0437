/*
 * Component with no members, so adding it changes nothing by itself.
 */
using UnityEngine;
public class PropsCtr : MonoBehaviour {
}
