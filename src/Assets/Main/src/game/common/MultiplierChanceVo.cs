/*
 * One weighted table entry: a Multiplier, its own weight Count, and SumCount, the running weight
 * up to and including it.
 */
namespace Assets.Main.src.game.common
{
    [System.Serializable]
    public class MultiplierChanceVo
    {
        public float Multiplier;
        public int Count;
        public int SumCount;

        public MultiplierChanceVo(float multiplier, int count, int sumCount = 0)
        {
            Multiplier = multiplier;
            Count = count;
            SumCount = sumCount;
        }
    }
}
