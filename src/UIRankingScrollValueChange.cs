using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


//滚动界面控制
public class UIRankingScrollValueChange : UIScrollRectValueChangeHelp<CMD_Plaza.enTopType>
{

    
}
