using UnityEngine;
/// <summary>
/// 主角功能接口
/// </summary>
public interface IHero
{
    /// <summary>
    /// 是否出错
    /// </summary>
    bool IsError { get; }
    /// <summary>
    ///  真实的三维位置
    /// </summary>
    Vector3 RealPos3D { get; }

    /// <summary>
    /// 移动中的位置
    /// </summary>
    Vector3 MovingPos { get; }
    /// <summary>
    /// 高度
    /// </summary>
    float Height { get; }

    /// <summary>
    /// 身子的中心的点
    /// </summary>
    Transform Body { get; }

    /// <summary>
    /// 左手
    /// </summary>
    Transform LeftHand { get; }

    /// <summary>
    /// 右手
    /// </summary>
    Transform RightHand { get; }

    /// <summary>
    /// 发射子弹的地方
    /// </summary>
    Transform RightSpecialTrans { get; }

    /// <summary>
    /// 发射弹弓的地方
    /// </summary>
    Transform LeftSpecialTrans { get; }
    /// <summary>
    /// 其他特殊挂点
    /// </summary>
    Transform OtherSpecialTrans { get; }

    /// <summary>
    /// 角色还存在
    /// </summary>
    bool IsPlayerExist();
}
