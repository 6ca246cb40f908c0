/*
 * Goods categories within the pack: skins and gold coins.
 */
namespace Client.Pack
{
    enum EnumGoodsTypes
    {
        eGoodsType_Skin = 1,                        // 皮肤
        eGoodsType_Golds = 2                        // 金币
    }
}
