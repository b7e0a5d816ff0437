using UnityEngine;

/// <summary>
/// ThreeRoom基类.
/// </summary>
public class Room3DBase : MonoBehaviour
{
    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="Room3DBase"/> choose state.
    /// </summary>
    /// <value><c>true</c> if choose state; otherwise, <c>false</c>.</value>
    public bool ChooseState { set; get; }

    /// <summary>
    /// 选中状态false
    /// </summary>
    public virtual void OnNormal() 
    {
        // Subclasses call this first so ChooseState is false before their own effects and tweens
        // change.
        ChooseState = false;
    }

    /// <summary>
    /// 选中状态true
    /// </summary>
    public virtual void OnChoose() 
    {
        // Subclasses call this first so ChooseState reads true while their choose effects are set
        // up.
        ChooseState = true;
    }

    /// <summary>
    /// 进入房间调用.
    /// </summary>
    public virtual void OnRoomIn() 
    { 
        
    }
}
