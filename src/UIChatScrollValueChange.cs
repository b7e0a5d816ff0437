/*
 * Closes UIScrollRectValueChangeHelp over UIGamePanelChat.EnChatType and adds no members of its
 * own.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChatScrollValueChange : UIScrollRectValueChangeHelp<UIGamePanelChat.EnChatType> {
}
