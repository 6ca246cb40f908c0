using UnityEngine;

/// <summary>
/// 跟随目标的对象接口
/// </summary>
public interface IFollowTarget
{
    /// <summary>
    /// 指向
    /// </summary>
    Vector2 GetFaceDirection();

    /// <summary>
    /// 现在的位置
    /// </summary>
    Vector3 GetCurrentLocation();
}
