/*
 * Whether a win occurred and the multiplier applied to the bet.
 */
namespace Assets.Main.src.game.common
{
    public interface IWinPrototypeVo
    {
        bool IsWin { get; set; }
        float BetWinMultiplier { get; set; }
    }
}
