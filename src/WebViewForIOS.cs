/*
 * Declares an empty class; it has no members and does nothing.
 */
using UnityEngine;

public class WebViewForIOS
{
}
