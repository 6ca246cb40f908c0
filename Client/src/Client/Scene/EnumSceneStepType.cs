/*
 * Scene step kinds: undefined, an enemy spawning, and game over.
 */
namespace Client.Scene
{
    enum EnumSceneStepType
    {
        eSceneStepType_Undefined = 0,
        eSceneStepType_EnemyBorn = 1,                               // 一个是敌人出生
        eSceneStepType_GameOver = 2                                 // 结束
    }
}
