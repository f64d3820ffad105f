/*
 * Builds seven games' weighted multiplier tables, three per game, tagged with BrainType 1, 3 and 2
 * in that order. Each factory method fills the tables with multiplier and weight pairs. It then
 * walks each table once to turn those weights into running totals stored in SumCount. Nothing is
 * cached: each call returns new lists and new entry objects, so a caller can change them without
 * affecting another call's result.
 */
using System.Collections.Generic;

namespace Assets.Main.src.game.common
{
    [System.Serializable]
    public class WinExpectationVo
    {
        /// <summary>
        /// Integer tag for the table; the factories only use 1, 2 and 3, and nothing here checks
        /// its range.
        /// </summary>
        public int BrainType;
        /// <summary>
        /// The order of entries fixes the running totals, so reordering entries changes every later
        /// SumCount.
        /// </summary>
        public List<MultiplierChanceVo> MultiplierChanceList;

        /// <summary>
        /// Stores the list reference as given, without copying it, so later edits through either
        /// reference are seen by both; a null list is not rejected here.
        /// </summary>
        public WinExpectationVo(int brainType, List<MultiplierChanceVo> multiplierChanceList)
        {
            BrainType = brainType;
            MultiplierChanceList = multiplierChanceList;
        }

        /// <summary>
        /// Sizzling tables: brain 1 runs from multiplier 1 to 100 with most weight on 1 and 2,
        /// brain 3 stops at multiplier 4, and brain 2 spreads its weight more evenly.
        /// </summary>
        public static List<WinExpectationVo> CreateWinExpectationsSizzling()
        {
            var winExpectations = new List<WinExpectationVo>();

            // Brain 1 weights sum to 576; running totals begin 180, 360, 390, so multipliers 1 and
            // 2 together take 360 of 576 and multiplier 100 only the last 4.
            winExpectations.Add(new WinExpectationVo(1, new List<MultiplierChanceVo> { new MultiplierChanceVo(1f, 180), new MultiplierChanceVo(2f, 180), 
                new MultiplierChanceVo(3f, 30), new MultiplierChanceVo(4f, 30), new MultiplierChanceVo(5f, 30), new MultiplierChanceVo(6f, 30), new MultiplierChanceVo(7f, 15), new MultiplierChanceVo(8f, 15), 
                new MultiplierChanceVo(9f, 12), new MultiplierChanceVo(10f, 12), new MultiplierChanceVo(15f, 12), new MultiplierChanceVo(20f, 12), new MultiplierChanceVo(30f, 8), new MultiplierChanceVo(40f, 6), 
                new MultiplierChanceVo(100f, 4)}));
            // Brain 3 totals run 150, 300, 335, 370, so multipliers 1 and 2 hold 300 of the 370
            // weight.
            winExpectations.Add(new WinExpectationVo(3, new List<MultiplierChanceVo> { new MultiplierChanceVo(1f, 150), new MultiplierChanceVo(2f, 150), 
                new MultiplierChanceVo(3f, 35), new MultiplierChanceVo(4f, 35) }));
            // Brain 2 ends at a total of 460, with multiplier 2 the heaviest single entry at 100
            // and multiplier 100 the lightest at 5.
            winExpectations.Add(new WinExpectationVo(2, new List<MultiplierChanceVo> { new MultiplierChanceVo(1f, 70), new MultiplierChanceVo(2f, 100), 
                new MultiplierChanceVo(3f, 20), new MultiplierChanceVo(4f, 20), new MultiplierChanceVo(5f, 30), new MultiplierChanceVo(6f, 40), new MultiplierChanceVo(7f, 40), 
                new MultiplierChanceVo(8f, 25), new MultiplierChanceVo(9f, 15), new MultiplierChanceVo(10f, 40), new MultiplierChanceVo(15f, 20), new MultiplierChanceVo(20f, 15), 
                new MultiplierChanceVo(30f, 10), new MultiplierChanceVo(40f, 10), new MultiplierChanceVo(100f, 5) }));

            // Converts each table's weights into prefix sums in place; the last SumCount equals
            // the table's total weight, and the gap between an entry's SumCount and the previous
            // one is that entry's Count.
            foreach (var winExpectationVo in winExpectations)
            {
                for (int i = 0; i < winExpectationVo.MultiplierChanceList.Count; i++)
                {
                    // The first entry has no predecessor, so it takes its own Count; reading index
                    // i - 1 here would throw ArgumentOutOfRangeException. An empty table skips the
                    // loop entirely.
                    if (i == 0)
                    {
                        winExpectationVo.MultiplierChanceList[i].SumCount = winExpectationVo.MultiplierChanceList[i].Count;
                    }
                    else
                    {
                        // Example for brain 3: index 2 gets 300 + 35 = 335 and index 3 gets 335 +
                        // 35 = 370, relying on index i - 1 having been filled earlier in this same
                        // pass.
                        winExpectationVo.MultiplierChanceList[i].SumCount = winExpectationVo.MultiplierChanceList[i - 1].SumCount +
                                                                            winExpectationVo.MultiplierChanceList[i].Count;
                    }
                }
            }

            // Tables come back in insertion order; nothing sorts them by BrainType or sorts
            // entries by Multiplier.
            return winExpectations;
        }

        /// <summary>
        /// ChipRunner tables use multipliers from 2 to 60, and brains 1 and 2 end with a Multiplier
        /// of -1 that is weighted and summed like any other entry.
        /// </summary>
        public static List<WinExpectationVo> CreateWinExpectationsChipRunner()
        {
            var winExpectations = new List<WinExpectationVo>();

            // Brain 1 totals 303: sums 90, 150, 225 cover multipliers 2, 4 and 8, the six entries
            // from 12 to 40 add 5 each up to 255, 60 reaches 258, and -1 spans the final 45.
            winExpectations.Add(new WinExpectationVo(1, new List<MultiplierChanceVo> { new MultiplierChanceVo(2f, 90), new MultiplierChanceVo(4f, 60),
                new MultiplierChanceVo(8f, 75), new MultiplierChanceVo(12f, 5), new MultiplierChanceVo(16f, 5), new MultiplierChanceVo(20f, 5), new MultiplierChanceVo(24f, 5), new MultiplierChanceVo(32f, 5), 
                new MultiplierChanceVo(40f, 5), new MultiplierChanceVo(60f, 3), new MultiplierChanceVo(-1f, 45) }));
            // Brain 3 holds only multipliers 2, 4 and 8, with totals 100, 200, 225.
            winExpectations.Add(new WinExpectationVo(3, new List<MultiplierChanceVo> { new MultiplierChanceVo(2f, 100), new MultiplierChanceVo(4f, 100),
                new MultiplierChanceVo(8f, 25) }));
            // Brain 2 totals 292; the -1 entry carries 70 of it, and the 12 to 40 range gets 8
            // each instead of brain 1's 5.
            winExpectations.Add(new WinExpectationVo(2, new List<MultiplierChanceVo> { new MultiplierChanceVo(2f, 30), new MultiplierChanceVo(4f, 100), 
                new MultiplierChanceVo(8f, 40), new MultiplierChanceVo(12f, 8), new MultiplierChanceVo(16f, 8), new MultiplierChanceVo(20f, 8), new MultiplierChanceVo(24f, 8), 
                new MultiplierChanceVo(32f, 8), new MultiplierChanceVo(40f, 8), new MultiplierChanceVo(60f, 4), new MultiplierChanceVo(-1f, 70) }));

            // This pass runs after all three tables are added, since it reads every list built
            // above.
            foreach (var winExpectationVo in winExpectations)
            {
                for (int i = 0; i < winExpectationVo.MultiplierChanceList.Count; i++)
                {
                    if (i == 0)
                    {
                        winExpectationVo.MultiplierChanceList[i].SumCount = winExpectationVo.MultiplierChanceList[i].Count;
                    }
                    else
                    {
                        // Trace for brain 3: 100, then 100 + 100 = 200, then 200 + 25 = 225.
                        winExpectationVo.MultiplierChanceList[i].SumCount = winExpectationVo.MultiplierChanceList[i - 1].SumCount +
                                                                            winExpectationVo.MultiplierChanceList[i].Count;
                    }
                }
            }

            return winExpectations;
        }

        /// <summary>
        /// Multiplay81 tables cover multipliers 1 to 60 with no negative entries; brains 1 and 2
        /// share the same 17 multipliers but weight them differently.
        /// </summary>
        public static List<WinExpectationVo> CreateWinExpectationsMultiplay81()
        {
            var winExpectations = new List<WinExpectationVo>();

            // Brain 1 totals 436; multipliers 3 through 9 get 30 each, taking the running sum from
            // 170 to 380.
            winExpectations.Add(new WinExpectationVo(1, new List<MultiplierChanceVo> { new MultiplierChanceVo(1f, 100), new MultiplierChanceVo(2f, 70),
                new MultiplierChanceVo(3f, 30), new MultiplierChanceVo(4f, 30), new MultiplierChanceVo(5f, 30), new MultiplierChanceVo(6f, 30), new MultiplierChanceVo(7f, 30), 
                new MultiplierChanceVo(8f, 30), new MultiplierChanceVo(9f, 30), new MultiplierChanceVo(10f, 15), new MultiplierChanceVo(15f, 8), new MultiplierChanceVo(20f, 8), 
                new MultiplierChanceVo(25f, 6), new MultiplierChanceVo(30f, 6), new MultiplierChanceVo(35f, 5), new MultiplierChanceVo(40f, 4), new MultiplierChanceVo(60f, 4)}));
            // Brain 3 totals 280: 100 for multiplier 1, then 60 each for 2, 3 and 4, giving 100,
            // 160, 220, 280.
            winExpectations.Add(new WinExpectationVo(3, new List<MultiplierChanceVo> { new MultiplierChanceVo(1f, 100), new MultiplierChanceVo(2f, 60),
                new MultiplierChanceVo(3f, 60), new MultiplierChanceVo(4f, 60) }));
            // Brain 2 totals 388 and puts its heaviest weight, 40 each, on multipliers 6, 7 and 8;
            // the six entries from 20 to 60 add 8 each, from 340 to 388.
            winExpectations.Add(new WinExpectationVo(2, new List<MultiplierChanceVo> { new MultiplierChanceVo(1f, 50), new MultiplierChanceVo(2f, 30), 
                new MultiplierChanceVo(3f, 20), new MultiplierChanceVo(4f, 30), new MultiplierChanceVo(5f, 30), new MultiplierChanceVo(6f, 40), new MultiplierChanceVo(7f, 40), 
                new MultiplierChanceVo(8f, 40), new MultiplierChanceVo(9f, 30), new MultiplierChanceVo(10f, 15), new MultiplierChanceVo(15f, 15), new MultiplierChanceVo(20f, 8), 
                new MultiplierChanceVo(25f, 8), new MultiplierChanceVo(30f, 8), new MultiplierChanceVo(35f, 8), new MultiplierChanceVo(40f, 8), new MultiplierChanceVo(60f, 8) }));

            // Overwrites the SumCount of 0 that the constructor's default left on every entry.
            foreach (var winExpectationVo in winExpectations)
            {
                for (int i = 0; i < winExpectationVo.MultiplierChanceList.Count; i++)
                {
                    if (i == 0)
                    {
                        winExpectationVo.MultiplierChanceList[i].SumCount = winExpectationVo.MultiplierChanceList[i].Count;
                    }
                    else
                    {
                        // For brain 2 the running sum passes 50, 80, 100, 130 and reaches 340 at
                        // multiplier 15.
                        winExpectationVo.MultiplierChanceList[i].SumCount = winExpectationVo.MultiplierChanceList[i - 1].SumCount +
                                                                            winExpectationVo.MultiplierChanceList[i].Count;
                    }
                }
            }

            return winExpectations;
        }

        /// <summary>
        /// Books tables start at a fractional multiplier of 0.5 and step by 0.5 up to 3; brains 1
        /// and 2 end with a -1 entry, while brain 3 has none.
        /// </summary>
        public static List<WinExpectationVo> CreateWinExpectationsBooks()
        {
            var winExpectations = new List<WinExpectationVo>();

            // Brain 1 totals 471, and 0.5 alone covers 200 of it; the sum is 340 after 1.5 and 445
            // after 20, leaving 26 for -1.
            winExpectations.Add(new WinExpectationVo(1, new List<MultiplierChanceVo> { new MultiplierChanceVo(0.5f, 200),
                new MultiplierChanceVo(1f, 70), new MultiplierChanceVo(1.5f, 70), new MultiplierChanceVo(2f, 15), new MultiplierChanceVo(2.5f, 12), new MultiplierChanceVo(3f, 12), 
                new MultiplierChanceVo(4f, 12), new MultiplierChanceVo(5f, 12), new MultiplierChanceVo(10f, 12), new MultiplierChanceVo(15f, 15), new MultiplierChanceVo(20f, 15), 
                new MultiplierChanceVo(-1f, 26) }));
            // Brain 3 totals 350 over seven multipliers from 0.5 to 4.
            winExpectations.Add(new WinExpectationVo(3, new List<MultiplierChanceVo> { new MultiplierChanceVo(0.5f, 70), new MultiplierChanceVo(1f, 60),
                new MultiplierChanceVo(1.5f, 60), new MultiplierChanceVo(2f, 40), new MultiplierChanceVo(2.5f, 40), new MultiplierChanceVo(3f, 40), new MultiplierChanceVo(4f, 40) }));
            // Brain 2 totals 385; seven entries from 1 to 5 get 30 each, taking the sum from 70 to
            // 280, and -1 adds the last 55.
            winExpectations.Add(new WinExpectationVo(2, new List<MultiplierChanceVo> { new MultiplierChanceVo(0.5f, 70), new MultiplierChanceVo(1f, 30),
                new MultiplierChanceVo(1.5f, 30), new MultiplierChanceVo(2f, 30), new MultiplierChanceVo(2.5f, 30), new MultiplierChanceVo(3f, 30), new MultiplierChanceVo(4f, 30), 
                new MultiplierChanceVo(5f, 30), new MultiplierChanceVo(10f, 10), new MultiplierChanceVo(15f, 20), new MultiplierChanceVo(20f, 20), new MultiplierChanceVo(-1f, 55) }));

            // Count is left untouched and only SumCount is written, so each entry's own weight can
            // still be read after the pass.
            foreach (var winExpectationVo in winExpectations)
            {
                for (int i = 0; i < winExpectationVo.MultiplierChanceList.Count; i++)
                {
                    if (i == 0)
                    {
                        winExpectationVo.MultiplierChanceList[i].SumCount = winExpectationVo.MultiplierChanceList[i].Count;
                    }
                    else
                    {
                        // For brain 3 this yields 70, 130, 190, 230, 270, 310, 350.
                        winExpectationVo.MultiplierChanceList[i].SumCount = winExpectationVo.MultiplierChanceList[i - 1].SumCount +
                                                                            winExpectationVo.MultiplierChanceList[i].Count;
                    }
                }
            }

            return winExpectations;
        }

        /// <summary>
        /// Lucky tables are the longest, with 22 entries in brains 1 and 2, and include multipliers
        /// below 1, from 0.1 to 0.9.
        /// </summary>
        public static List<WinExpectationVo> CreateWinExpectationsLucky()
        {
            var winExpectations = new List<WinExpectationVo>();

            // Brain 1 totals 928; the sum is already 600 after 0.9, so the nine multipliers below
            // 1 hold most of the weight.
            winExpectations.Add(new WinExpectationVo(1, new List<MultiplierChanceVo> { new MultiplierChanceVo(0.1f, 50),
                new MultiplierChanceVo(0.2f, 60), new MultiplierChanceVo(0.3f, 70), new MultiplierChanceVo(0.4f, 70), new MultiplierChanceVo(0.5f, 70), new MultiplierChanceVo(0.6f, 70), 
                new MultiplierChanceVo(0.7f, 70), new MultiplierChanceVo(0.8f, 70), new MultiplierChanceVo(0.9f, 70), new MultiplierChanceVo(1f, 60), new MultiplierChanceVo(1.5f, 60), 
                new MultiplierChanceVo(2f, 50), new MultiplierChanceVo(4f, 50), new MultiplierChanceVo(6f, 12), new MultiplierChanceVo(8f, 12), new MultiplierChanceVo(10f, 12),
                new MultiplierChanceVo(12f, 12), new MultiplierChanceVo(16f, 10), new MultiplierChanceVo(20f, 10), new MultiplierChanceVo(30f, 8), new MultiplierChanceVo(40f, 7),
                new MultiplierChanceVo(-1f, 25)} ));
            // Brain 3 totals 900, with 800 of it on the eight multipliers 0.1 to 0.8 and 20 each
            // on the five above.
            winExpectations.Add(new WinExpectationVo(3, new List<MultiplierChanceVo> { new MultiplierChanceVo(0.1f, 100), new MultiplierChanceVo(0.2f, 100),
                new MultiplierChanceVo(0.3f, 100), new MultiplierChanceVo(0.4f, 100), new MultiplierChanceVo(0.5f, 100), new MultiplierChanceVo(0.6f, 100), new MultiplierChanceVo(0.7f, 100), 
                new MultiplierChanceVo(0.8f, 100), new MultiplierChanceVo(0.9f, 20), new MultiplierChanceVo(1f, 20), new MultiplierChanceVo(1.5f, 20), new MultiplierChanceVo(2f, 20), 
                new MultiplierChanceVo(4f, 20) }));
            // Brain 2 totals 799: 150 on 0.1 to 0.5 and 300 on 0.6 to 1, then sums of 600 after 4,
            // 750 after 16, 774 after 40 and 799 with -1.
            winExpectations.Add(new WinExpectationVo(2, new List<MultiplierChanceVo> { new MultiplierChanceVo(0.1f, 30), new MultiplierChanceVo(0.2f, 30), 
                new MultiplierChanceVo(0.3f, 30), new MultiplierChanceVo(0.4f, 30), new MultiplierChanceVo(0.5f, 30), new MultiplierChanceVo(0.6f, 60), new MultiplierChanceVo(0.7f, 60), 
                new MultiplierChanceVo(0.8f, 60), new MultiplierChanceVo(0.9f, 60), new MultiplierChanceVo(1f, 60), new MultiplierChanceVo(1.5f, 50), new MultiplierChanceVo(2f, 50), 
                new MultiplierChanceVo(4f, 50), new MultiplierChanceVo(6f, 30), new MultiplierChanceVo(8f, 30), new MultiplierChanceVo(10f, 30), new MultiplierChanceVo(12f, 30), 
                new MultiplierChanceVo(16f, 30), new MultiplierChanceVo(20f, 15), new MultiplierChanceVo(30f, 6), new MultiplierChanceVo(40f, 3), new MultiplierChanceVo(-1f, 25) }));

            // Each SumCount depends only on the entry before it, so inserting an entry mid-list
            // shifts every total after it.
            foreach (var winExpectationVo in winExpectations)
            {
                for (int i = 0; i < winExpectationVo.MultiplierChanceList.Count; i++)
                {
                    if (i == 0)
                    {
                        winExpectationVo.MultiplierChanceList[i].SumCount = winExpectationVo.MultiplierChanceList[i].Count;
                    }
                    else
                    {
                        // Trace for brain 1: 50, then 50 + 60 = 110, then 110 + 70 = 180.
                        winExpectationVo.MultiplierChanceList[i].SumCount = winExpectationVo.MultiplierChanceList[i - 1].SumCount +
                                                                            winExpectationVo.MultiplierChanceList[i].Count;
                    }
                }
            }

            return winExpectations;
        }

        /// <summary>
        /// JokerPlus2 tables use multipliers from 1 to 66 in uneven steps such as 6, 9, 12, 18 and
        /// 27, with no negative entries.
        /// </summary>
        public static List<WinExpectationVo> CreateWinExpectationsJokerPlus2()
        {
            var winExpectations = new List<WinExpectationVo>();

            // Brain 1 totals 358; multiplier 1 holds 120, while the top two, 54 and 66, share 12.
            winExpectations.Add(new WinExpectationVo(1, new List<MultiplierChanceVo> { new MultiplierChanceVo(1f, 120), 
                new MultiplierChanceVo(2f, 50), new MultiplierChanceVo(3f, 40), new MultiplierChanceVo(4f, 40), new MultiplierChanceVo(6f, 15), new MultiplierChanceVo(9f, 15), 
                new MultiplierChanceVo(12f, 15), new MultiplierChanceVo(18f, 15), new MultiplierChanceVo(20f, 12), new MultiplierChanceVo(27f, 12), new MultiplierChanceVo(30f, 12),
                new MultiplierChanceVo(54f, 7), new MultiplierChanceVo(66f, 5)} ));
            // Brain 3 totals 250: 100, 150, 200, 250.
            winExpectations.Add(new WinExpectationVo(3, new List<MultiplierChanceVo> { new MultiplierChanceVo(1f, 100), new MultiplierChanceVo(2f, 50),
                new MultiplierChanceVo(3f, 50), new MultiplierChanceVo(4f, 50) }));
            // Brain 2 totals 394; six multipliers from 6 to 27 get 23 each, raising the sum from
            // 230 to 368.
            winExpectations.Add(new WinExpectationVo(2, new List<MultiplierChanceVo> { new MultiplierChanceVo(1f, 100), new MultiplierChanceVo(2f, 50),
                new MultiplierChanceVo(3f, 40), new MultiplierChanceVo(4f, 40), new MultiplierChanceVo(6f, 23), new MultiplierChanceVo(9f, 23), new MultiplierChanceVo(12f, 23),
                new MultiplierChanceVo(18f, 23), new MultiplierChanceVo(20f, 23), new MultiplierChanceVo(27f, 23), new MultiplierChanceVo(30f, 12), new MultiplierChanceVo(54f, 7), 
                new MultiplierChanceVo(66f, 7)}));

            // The three tables are independent, so each restarts its running sum at its own first
            // entry.
            foreach (var winExpectationVo in winExpectations)
            {
                for (int i = 0; i < winExpectationVo.MultiplierChanceList.Count; i++)
                {
                    if (i == 0)
                    {
                        winExpectationVo.MultiplierChanceList[i].SumCount = winExpectationVo.MultiplierChanceList[i].Count;
                    }
                    else
                    {
                        // For brain 1 the sums run 120, 170, 210, 250, then rise by 15 per entry
                        // up to 310.
                        winExpectationVo.MultiplierChanceList[i].SumCount = winExpectationVo.MultiplierChanceList[i - 1].SumCount +
                                                                            winExpectationVo.MultiplierChanceList[i].Count;
                    }
                }
            }

            return winExpectations;
        }

        /// <summary>
        /// JokerStrong tables end brains 1 and 2 with two negative entries, -1 and -2, which get a
        /// weight and a running total like every other entry.
        /// </summary>
        public static List<WinExpectationVo> CreateWinExpectationsJokerStrong()
        {
            var winExpectations = new List<WinExpectationVo>();

            // Brain 1 totals 517; the sum is 474 after multiplier 100, -1 brings it to 504 and -2
            // to 517.
            winExpectations.Add(new WinExpectationVo(1, new List<MultiplierChanceVo> { new MultiplierChanceVo(1f, 150),
                new MultiplierChanceVo(2f, 150), new MultiplierChanceVo(3f, 30), new MultiplierChanceVo(4f, 30), new MultiplierChanceVo(5f, 30), new MultiplierChanceVo(6f, 20), 
                new MultiplierChanceVo(7f, 10), new MultiplierChanceVo(8f, 10), new MultiplierChanceVo(9f, 8), new MultiplierChanceVo(10f, 8), new MultiplierChanceVo(15f, 8), 
                new MultiplierChanceVo(20f, 8), new MultiplierChanceVo(30f, 5), new MultiplierChanceVo(40f, 5), new MultiplierChanceVo(100f, 2), new MultiplierChanceVo(-1f, 30),
                new MultiplierChanceVo(-2f, 13)} ));
            // Brain 3 totals 370, using the same four weights as the Sizzling brain 3 table.
            winExpectations.Add(new WinExpectationVo(3, new List<MultiplierChanceVo> { new MultiplierChanceVo(1f, 150), 
                new MultiplierChanceVo(2f, 150), new MultiplierChanceVo(3f, 35), new MultiplierChanceVo(4f, 35) }));
            // Brain 2 totals 524; after multiplier 100 the sum is 454, -1 adds 40 to reach 494,
            // and -2 adds 30 to reach 524.
            winExpectations.Add(new WinExpectationVo(2, new List<MultiplierChanceVo> { new MultiplierChanceVo(1f, 130), new MultiplierChanceVo(2f, 130),
                new MultiplierChanceVo(3f, 20), new MultiplierChanceVo(4f, 20), new MultiplierChanceVo(5f, 20), new MultiplierChanceVo(6f, 15), new MultiplierChanceVo(7f, 10),
                new MultiplierChanceVo(8f, 20), new MultiplierChanceVo(9f, 20), new MultiplierChanceVo(10f, 20), new MultiplierChanceVo(15f, 20), new MultiplierChanceVo(20f, 10),
                new MultiplierChanceVo(30f, 10), new MultiplierChanceVo(40f, 6), new MultiplierChanceVo(100f, 3), new MultiplierChanceVo(-1f, 40), new MultiplierChanceVo(-2f, 30) }));

            foreach (var winExpectationVo in winExpectations)
            {
                for (int i = 0; i < winExpectationVo.MultiplierChanceList.Count; i++)
                {
                    if (i == 0)
                    {
                        winExpectationVo.MultiplierChanceList[i].SumCount = winExpectationVo.MultiplierChanceList[i].Count;
                    }
                    else
                    {
                        // For brain 2: 130, then 130 + 130 = 260, then 260 + 20 = 280.
                        winExpectationVo.MultiplierChanceList[i].SumCount = winExpectationVo.MultiplierChanceList[i - 1].SumCount +
                                                                            winExpectationVo.MultiplierChanceList[i].Count;
                    }
                }
            }

            // The tables are returned in the order 1, 3, 2, so a lookup by list position would not
            // match BrainType.
            return winExpectations;
        }
    }
}
