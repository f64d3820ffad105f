/*
 * Keeps pools of recorded slot-machine spin outcomes ("prototypes") for seven games, keyed by
 * level id strings such as "Levels/Sizzling", and hands them back at random so a spin can be
 * replayed from stored data. At play time, GetPrototypeByBrainType draws a number from 0 to 1999
 * and maps it through the per-game WinExpectationVo bands to a bet multiplier. A zero multiplier
 * picks a lose prototype; any other value picks a win prototype with that multiplier, where -1 and
 * -2 stand for feature outcomes in some games. Pools are filled either by InitWinData, which loads
 * serialized lists from Resources, or by AddPrototype, which applies per-game whitelists and caps;
 * GenerateBinaryFilesByLevelId then writes them back to Assets/Resources. Start must have run
 * before AddPrototype or Logguj, because the multiplier whitelists are created there.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.common
{
    /// <summary>
    /// A scene singleton reached through Instance; every public method branches on the same literal
    /// level id strings, so a new game needs a branch in each of them.
    /// </summary>
    public class WinPrototypes : MonoBehaviour
    {
        /// <summary>
        /// Each game has a win pool, a lose pool and an expectation list. The empty initial lists
        /// matter: InitWinData uses an empty win pool as its "not loaded yet" test.
        /// </summary>
        public List<WinPrototypeVo> SizzlingWinPrototypesList = new List<WinPrototypeVo>();
        public List<WinPrototypeVo> SizzlingLosePrototypesList = new List<WinPrototypeVo>();
        /// <summary>
        /// Replaced wholesale in Start by PrepareWinExpectations, so it stays empty until then.
        /// </summary>
        public List<WinExpectationVo> SizzlingWinExpectationsList = new List<WinExpectationVo>();

        /// <summary>
        /// Books prototypes also carry PocetKnih and PadliKnihy, which drive the -1 draw and the
        /// separate caps in DecideAddPrototypeBooks.
        /// </summary>
        public List<BooksWinPrototypeVo> BooksWinPrototypesList = new List<BooksWinPrototypeVo>();
        public List<BooksWinPrototypeVo> BooksLosePrototypesList = new List<BooksWinPrototypeVo>();
        public List<WinExpectationVo> BooksWinExpectationsList = new List<WinExpectationVo>();

        /// <summary>
        /// ChipRunner prototypes carry IsChipChance; chip-chance entries are only drawn through the
        /// -1 request, together with a multiplier of 2.
        /// </summary>
        public List<ChipRunnerWinPrototypeVo> ChipRunnerWinPrototypesList = new List<ChipRunnerWinPrototypeVo>();
        public List<ChipRunnerWinPrototypeVo> ChipRunnerLosePrototypesList = new List<ChipRunnerWinPrototypeVo>();
        public List<WinExpectationVo> ChipRunnerWinExpectationsList = new List<WinExpectationVo>();

        /// <summary>
        /// Same element type as Sizzling, and handled the same way throughout, with its own
        /// whitelist.
        /// </summary>
        public List<WinPrototypeVo> Multiplay81WinPrototypesList = new List<WinPrototypeVo>();
        public List<WinPrototypeVo> Multiplay81LosePrototypesList = new List<WinPrototypeVo>();
        public List<WinExpectationVo> Multiplay81WinExpectationsList = new List<WinExpectationVo>();

        /// <summary>
        /// Lucky prototypes carry IsFeature and SymbolTypes; feature entries are drawn by the -1
        /// request and capped by how many SymbolTypes entries equal 10.
        /// </summary>
        public List<LuckyWinPrototypeVo> LuckyWinPrototypesList = new List<LuckyWinPrototypeVo>();
        public List<LuckyWinPrototypeVo> LuckyLosePrototypesList = new List<LuckyWinPrototypeVo>();
        public List<WinExpectationVo> LuckyWinExpectationsList = new List<WinExpectationVo>();

        /// <summary>
        /// Same element type and rules as Sizzling, with its own whitelist.
        /// </summary>
        public List<WinPrototypeVo> JokerPlus2WinPrototypesList = new List<WinPrototypeVo>();
        public List<WinPrototypeVo> JokerPlus2LosePrototypesList = new List<WinPrototypeVo>();
        public List<WinExpectationVo> JokerPlus2WinExpectationsList = new List<WinExpectationVo>();

        /// <summary>
        /// JokerStrong prototypes carry IsFeatureLow and IsFeatureHigh, drawn by the -1 and -2
        /// requests respectively.
        /// </summary>
        public List<JokerStrongWinPrototypeVo> JokerStrongWinPrototypesList = new List<JokerStrongWinPrototypeVo>();
        public List<JokerStrongWinPrototypeVo> JokerStrongLosePrototypesList = new List<JokerStrongWinPrototypeVo>();
        public List<WinExpectationVo> JokerStrongWinExpectationsList = new List<WinExpectationVo>();

        /// <summary>
        /// Paths relative to the working directory, used only for writing. InitWinData reads the
        /// same files back as Resources assets by bare name (for example "SizzlingWinData"), so a
        /// file name and its load name must stay in step.
        /// </summary>
        public const string SizzlingWinFilePath = "Assets/Resources/SizzlingWinData.txt";
        public const string SizzlingLoseFilePath = "Assets/Resources/SizzlingLoseData.txt";

        public const string BooksWinFilePath = "Assets/Resources/BooksWinData.txt";
        public const string BooksLoseFilePath = "Assets/Resources/BooksLoseData.txt";

        public const string ChipRunnerWinFilePath = "Assets/Resources/ChipRunnerWinData.txt";
        public const string ChipRunnerLoseFilePath = "Assets/Resources/ChipRunnerLoseData.txt";

        public const string Multiplay81WinFilePath = "Assets/Resources/Multiplay81WinData.txt";
        public const string Multiplay81LoseFilePath = "Assets/Resources/Multiplay81LoseData.txt";

        public const string LuckyWinFilePath = "Assets/Resources/LuckyWinData.txt";
        public const string LuckyLoseFilePath = "Assets/Resources/LuckyLoseData.txt";

        public const string JokerPlus2WinFilePath = "Assets/Resources/JokerPlus2WinData.txt";
        public const string JokerPlus2LoseFilePath = "Assets/Resources/JokerPlus2LoseData.txt";

        public const string JokerStrongWinFilePath = "Assets/Resources/JokerStrongWinData.txt";
        public const string JokerStrongLoseFilePath = "Assets/Resources/JokerStrongLoseData.txt";

        /// <summary>
        /// Set in Awake; the last WinPrototypes to wake overwrites any earlier one.
        /// </summary>
        public static WinPrototypes Instance;

        //ci chcem aby sa dalo do pravdepodobnosti wingamu davat nasobic aky chcem
        private List<float> WantedMultiplierSizzling;
        /// <summary>
        /// Like the Sizzling list above, each whitelist is null until Start and is searched with
        /// IndexOf, so a prototype's multiplier must equal an entry exactly as a float; the caps
        /// elsewhere use Mathf.Approximately instead.
        /// </summary>
        private List<float> WantedMultiplierBooks;
        private List<float> WantedMultiplierChipRunner;
        private List<float> WantedMultiplierMultiplay81;
        private List<float> WantedMultiplierLucky;
        private List<float> WantedMultiplierJokerPlus2;
        private List<float> WantedMultiplierJokerStrong;


        /// <summary>
        /// Upper bound on stored win prototypes per multiplier value, and per feature flag in
        /// JokerStrong; every pool uses it except the book and scatter buckets, which use 50.
        /// </summary>
        private const int _maxPocetJednehoMultiplieru = 250;

        /// <summary>
        /// Runs before any Start, so other components can use Instance from their own Start.
        /// </summary>
        private void Awake()
        {
            Instance = this;
        }

        // Use this for initialization
        private void Start()
        {
            // The whitelists decide which win multipliers AddPrototype keeps for each game; Logguj
            // also reports the stored count for each listed value.
            this.WantedMultiplierSizzling = new List<float>()
            {
                1f, 2f, 3f, 4f, 5f, 6f, 7f, 8f, 9f,10f,15f,20f,30f,40f,100f,
            };
            this.WantedMultiplierBooks = new List<float>()
            {
                0.5f, 1f, 1.5f, 2f, 2.5f, 3f, 4f, 5f, 10f, 15f,20f,
            };
            this.WantedMultiplierChipRunner = new List<float>()
            {
                2f, 4f, 8f, 12f, 16f, 20f, 24f, 32f, 40f, 60f,
            };
            this.WantedMultiplierMultiplay81 = new List<float>()
            {
                1f, 2f, 3f, 4f, 5f, 6f, 7f, 8f, 9f, 10f, 15f,20f,25f,30f,35f,40f,60f
            };
            // Lucky is the only game whose whitelist includes 0, so zero-multiplier win prototypes
            // can be stored. GetPrototypeByBrainType never asks for them, because it treats 0 as a
            // loss.
            this.WantedMultiplierLucky = new List<float>()
            {
                0,0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f, 1.5f, 2f, 4f, 6f, 8f, 10f, 12f, 16f, 20f, 30f, 40f,
            };
            this.WantedMultiplierJokerPlus2 = new List<float>()
            {
                1f, 2f, 3f, 4f, 6f, 9f, 12f, 18f, 20f, 27f, 30f,54f,66f,
            };
            this.WantedMultiplierJokerStrong = new List<float>()
            {
                1f, 2f, 3f, 4f, 5f, 6f, 7f, 8f, 9f, 10f, 15f,20f,30f,40f,100f,
            };

            // Called last, after the whitelists exist; it only replaces the expectation lists and
            // leaves the prototype pools untouched.
            this.PrepareWinExpectations();
        }

        /// <summary>
        /// Fills each game's expectation list from WinExpectationVo's factory methods;
        /// GetWinMultiplierByBrainTypeAndRandomNumber searches these lists.
        /// </summary>
        private void PrepareWinExpectations()
        {
            this.SizzlingWinExpectationsList = WinExpectationVo.CreateWinExpectationsSizzling();
            this.BooksWinExpectationsList = WinExpectationVo.CreateWinExpectationsBooks();
            this.ChipRunnerWinExpectationsList = WinExpectationVo.CreateWinExpectationsChipRunner();
            this.Multiplay81WinExpectationsList = WinExpectationVo.CreateWinExpectationsMultiplay81();
            this.LuckyWinExpectationsList = WinExpectationVo.CreateWinExpectationsLucky();
            this.JokerPlus2WinExpectationsList = WinExpectationVo.CreateWinExpectationsJokerPlus2();
            this.JokerStrongWinExpectationsList = WinExpectationVo.CreateWinExpectationsJokerStrong();
        }

        /// <summary>
        /// Loads one game's win and lose pools from Resources on first use. Unknown level ids do
        /// nothing, and ids of games already loaded are skipped.
        /// </summary>
        public void InitWinData(string levelId)
        {
            switch (levelId)
            {
                case "Levels/Sizzling":
                    // Only the win pool is tested, so the lose pool is reloaded only together with
                    // it. If the win file is missing or unreadable, BinaryDeserialize returns an
                    // empty list, and the next call tries again.
                    if (SizzlingWinPrototypesList.Count == 0)
                    {
                        SizzlingWinPrototypesList = BinaryDeserialize<List<WinPrototypeVo>>("SizzlingWinData");
                        SizzlingLosePrototypesList = BinaryDeserialize<List<WinPrototypeVo>>("SizzlingLoseData");
                    }

                    break;
                case "Levels/Books":
                    if (this.BooksWinPrototypesList.Count == 0)
                    {
                        this.BooksWinPrototypesList = BinaryDeserialize<List<BooksWinPrototypeVo>>("BooksWinData");
                        this.BooksLosePrototypesList = BinaryDeserialize<List<BooksWinPrototypeVo>>("BooksLoseData");
                    }

                    break;

                case "Levels/ChipRunner":
                    if (this.ChipRunnerWinPrototypesList.Count == 0)
                    {
                        this.ChipRunnerWinPrototypesList = BinaryDeserialize<List<ChipRunnerWinPrototypeVo>>("ChipRunnerWinData");
                        this.ChipRunnerLosePrototypesList = BinaryDeserialize<List<ChipRunnerWinPrototypeVo>>("ChipRunnerLoseData");
                    }

                    break;

                case "Levels/Multiplay81":
                    if (this.Multiplay81WinPrototypesList.Count == 0)
                    {
                        this.Multiplay81WinPrototypesList = BinaryDeserialize<List<WinPrototypeVo>>("Multiplay81WinData");
                        this.Multiplay81LosePrototypesList = BinaryDeserialize<List<WinPrototypeVo>>("Multiplay81LoseData");
                    }
                    break;
                case "Levels/Lucky":
                    if (this.LuckyWinPrototypesList.Count == 0)
                    {
                        this.LuckyWinPrototypesList = BinaryDeserialize<List<LuckyWinPrototypeVo>>("LuckyWinData");
                        this.LuckyLosePrototypesList = BinaryDeserialize<List<LuckyWinPrototypeVo>>("LuckyLoseData");
                    }
                    break;

                case "Levels/JokerPlus2":
                    if (this.JokerPlus2WinPrototypesList.Count == 0)
                    {
                        this.JokerPlus2WinPrototypesList = BinaryDeserialize<List<WinPrototypeVo>>("JokerPlus2WinData");
                        this.JokerPlus2LosePrototypesList = BinaryDeserialize<List<WinPrototypeVo>>("JokerPlus2LoseData");
                    }

                    break;
                case "Levels/JokerStrong":
                    if (this.JokerStrongWinPrototypesList.Count == 0)
                    {
                        this.JokerStrongWinPrototypesList =
                            BinaryDeserialize<List<JokerStrongWinPrototypeVo>>("JokerStrongWinData");
                        this.JokerStrongLosePrototypesList =
                            BinaryDeserialize<List<JokerStrongWinPrototypeVo>>("JokerStrongLoseData");
                    }

                    break;
            }
        }

        /// <summary>
        /// Picks a random win prototype for a game. A positive winmultiplier selects entries whose
        /// BetWinMultiplier is approximately equal to it; -1 (and -2 in JokerStrong) select feature
        /// entries instead. When no entry fits, an error is logged and the pool's first entry is
        /// used, so the pool must not be empty.
        /// </summary>
        public IWinPrototypeVo GetRandomByWinMultiplier(float winmultiplier, string levelId)
        {
            IWinPrototypeVo vo = null;
            // Sizzling has no sentinel values; a request for -1 simply matches nothing and falls
            // back to the first entry.
            if (levelId == "Levels/Sizzling")
            {
                var listToRandom = SizzlingWinPrototypesList.Where(x =>
                        Mathf.Approximately(x.BetWinMultiplier, winmultiplier))
                    .ToList();

                if (listToRandom.Count > 0)
                {
                    // The integer overload of Random.Range excludes its upper bound, so the index
                    // runs from 0 to Count - 1 and every matching entry is equally likely.
                    vo = listToRandom[UnityEngine.Random.Range(0, listToRandom.Count)];
                }

                if (vo == null)
                {
                    Debug.LogError("ERROR nemam prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                    // The fallback ignores the requested multiplier, so the returned spin may pay
                    // a different amount than asked.
                    vo = SizzlingWinPrototypesList[0];
                }
            }
            else if (levelId == "Levels/Books")
            {
                // -1 requests a book outcome chosen by PocetKnih rather than by multiplier.
                if (Mathf.Approximately(winmultiplier, -1))
                {
                    // rnd runs from 0 to 99: values 0 to 79 ask for PocetKnih 3 (80%), 80 to 89
                    // for 4 (10%), and 90 to 99 for 5 (10%). An empty bucket falls to the first
                    // pool entry, not to another bucket.
                    var rnd = UnityEngine.Random.Range(0, 100);
                    List<BooksWinPrototypeVo> listToRandom;
                    if (rnd < 80)
                    {
                        listToRandom = this
                            .BooksWinPrototypesList
                            .Where(x => x.PocetKnih == 3)
                            .ToList();
                    }
                    else if (rnd < 90)
                    {
                        listToRandom = this
                            .BooksWinPrototypesList
                            .Where(x => x.PocetKnih == 4)
                            .ToList();
                    }
                    else
                    {
                        listToRandom = this
                            .BooksWinPrototypesList
                            .Where(x => x.PocetKnih == 5)
                            .ToList();
                    }

                    if (listToRandom.Count > 0)
                    {
                        vo = listToRandom[UnityEngine.Random.Range(0, listToRandom.Count)];
                    }

                    if (vo == null)
                    {
                        Debug.LogError("ERROR nemam prototyp s knihami random " + rnd + " levelId: " + levelId);
                        vo = this.BooksWinPrototypesList[0];
                    }

                }
                else
                {
                    // A normal request here does not filter on PocetKnih, so book entries whose
                    // multiplier matches can be drawn too.
                    var listToRandom = this
                        .BooksWinPrototypesList
                        .Where(x => Mathf.Approximately(x.BetWinMultiplier, winmultiplier))
                        .ToList();


                    if (listToRandom.Count > 0)
                    {
                        vo = listToRandom[UnityEngine.Random.Range(0, listToRandom.Count)];
                    }

                    if (vo == null)
                    {
                        Debug.LogError("ERROR nemam prototyp s danym nasobicom :" + winmultiplier + " levelId: " +
                                       levelId);
                        vo = this.BooksWinPrototypesList[0];
                    }
                }
            }
            else if (levelId == "Levels/ChipRunner")
            {
                // -1 requests a chip-chance spin; these are stored with a BetWinMultiplier of 2
                // and are selected by that and the flag.
                if (Mathf.Approximately(winmultiplier, -1))
                {
                    var listToRandom = this
                        .ChipRunnerWinPrototypesList
                        .Where(x => x.IsChipChance && Mathf.Approximately(x.BetWinMultiplier, 2))
                        .ToList();


                    if (listToRandom.Count > 0)
                    {
                        vo = listToRandom[UnityEngine.Random.Range(0, listToRandom.Count)];
                    }

                    if (vo == null)
                    {
                        Debug.LogError("ERROR nemam prototyp s chip chance nasobicom :" + winmultiplier + " levelId: " + levelId);
                        vo = this.ChipRunnerWinPrototypesList[0];
                    }
                }
                else
                {
                    // Ordinary requests exclude chip-chance entries, so asking for 2 never returns
                    // a chip-chance spin.
                    var listToRandom = this
                        .ChipRunnerWinPrototypesList
                        .Where(x => Mathf.Approximately(x.BetWinMultiplier, winmultiplier) && !x.IsChipChance)
                        .ToList();


                    if (listToRandom.Count > 0)
                    {
                        vo = listToRandom[UnityEngine.Random.Range(0, listToRandom.Count)];
                    }

                    if (vo == null)
                    {
                        Debug.LogError("ERROR nemam prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                        vo = this.ChipRunnerWinPrototypesList[0];
                    }

                }
            }
            else if (levelId == "Levels/Multiplay81")
            {
                var listToRandom = this
                    .Multiplay81WinPrototypesList
                    .Where(x => Mathf.Approximately(x.BetWinMultiplier, winmultiplier))
                    .ToList();


                if (listToRandom.Count > 0)
                {
                    vo = listToRandom[UnityEngine.Random.Range(0, listToRandom.Count)];
                }

                if (vo == null)
                {
                    Debug.LogError("ERROR nemam prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                    vo = this.Multiplay81WinPrototypesList[0];
                }
            }
            else if (levelId == "Levels/Lucky")
            {
                // -1 draws from all feature entries whatever their multiplier; ordinary requests
                // below exclude them.
                if (Mathf.Approximately(winmultiplier, -1))
                {
                    var listToRandom = this.LuckyWinPrototypesList.Where(x => x.IsFeature).ToList();


                    if (listToRandom.Count > 0)
                    {
                        vo = listToRandom[UnityEngine.Random.Range(0, listToRandom.Count)];
                    }

                    if (vo == null)
                    {
                        Debug.LogError("ERROR nemam prototyp s feature game nasobicom :" + winmultiplier + " levelId: " + levelId);
                        vo = this.LuckyWinPrototypesList[0];
                    }
                }
                else
                {
                    var listToRandom = this
                        .LuckyWinPrototypesList
                        .Where(x => Mathf.Approximately(x.BetWinMultiplier, winmultiplier) && !x.IsFeature)
                        .ToList();


                    if (listToRandom.Count > 0)
                    {
                        vo = listToRandom[UnityEngine.Random.Range(0, listToRandom.Count)];
                    }

                    if (vo == null)
                    {
                        Debug.LogError("ERROR nemam prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                        vo = this.LuckyWinPrototypesList[0];
                    }
                }
            }
            else if (levelId == "Levels/JokerPlus2")
            {
                var listToRandom = this
                    .JokerPlus2WinPrototypesList
                    .Where(x => Mathf.Approximately(x.BetWinMultiplier, winmultiplier))
                    .ToList();


                if (listToRandom.Count > 0)
                {
                    vo = listToRandom[UnityEngine.Random.Range(0, listToRandom.Count)];
                }

                if (vo == null)
                {
                    Debug.LogError("ERROR nemam prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                    vo = this.JokerPlus2WinPrototypesList[0];
                }
            }
            else if (levelId == "Levels/JokerStrong")
            {
                // -1 and -2 split JokerStrong features into the low and high sets, each drawn
                // without regard to multiplier.
                if (Mathf.Approximately(winmultiplier, -1))
                {
                    var listToRandom = this.JokerStrongWinPrototypesList.Where(x => x.IsFeatureLow)
                    .ToList();


                    if (listToRandom.Count > 0)
                    {
                        vo = listToRandom[UnityEngine.Random.Range(0, listToRandom.Count)];
                    }

                    if (vo == null)
                    {
                        Debug.LogError("ERROR nemam prototyp s feature game nasobicom :" + winmultiplier + " levelId: " +
                                       levelId);
                        vo = this.JokerStrongWinPrototypesList[0];
                    }
                }
                else if (Mathf.Approximately(winmultiplier, -2))
                {
                    // The -2 branch mirrors the -1 branch, but draws from the IsFeatureHigh set.
                    var listToRandom = this.JokerStrongWinPrototypesList.Where(x => x.IsFeatureHigh)
                    .ToList();


                    if (listToRandom.Count > 0)
                    {
                        vo = listToRandom[UnityEngine.Random.Range(0, listToRandom.Count)];
                    }

                    if (vo == null)
                    {
                        Debug.LogError("ERROR nemam prototyp s feature game nasobicom :" + winmultiplier + " levelId: " +
                                       levelId);
                        vo = this.JokerStrongWinPrototypesList[0];
                    }
                }
                else
                {
                    // Ordinary requests exclude both feature sets, so only plain wins with the
                    // matching multiplier are eligible.
                    var listToRandom = this
                        .JokerStrongWinPrototypesList
                        .Where(x => Mathf.Approximately(x.BetWinMultiplier, winmultiplier) && !x.IsFeatureHigh && !x.IsFeatureLow)
                        .ToList();


                    if (listToRandom.Count > 0)
                    {
                        vo = listToRandom[UnityEngine.Random.Range(0, listToRandom.Count)];
                    }

                    if (vo == null)
                    {
                        Debug.LogError("ERROR nemam prototyp s danym nasobicom :" + winmultiplier + " levelId: " +
                                       levelId);
                        vo = this.JokerStrongWinPrototypesList[0];
                    }
                }
            }

            // Reached with vo still null only for a level id none of the branches know; the caller
            // then receives null.
            if (vo == null)
            {
                Debug.LogError("ERROR nemam prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
            }
            return vo;
        }

        /// <summary>
        /// Returns a uniformly random lose prototype for a game. The pool must be filled first: on
        /// an empty list Random.Range(0, 0) gives 0 and the indexer throws.
        /// </summary>
        public WinPrototypeVo GetRandomLoosePrototype(string levelId)
        {
            if (levelId == "Levels/Sizzling")
            {
                return SizzlingLosePrototypesList[
                    UnityEngine.Random.Range(0, SizzlingLosePrototypesList.Count)];
            }
            else if (levelId == "Levels/Books")
            {
                return BooksLosePrototypesList[UnityEngine.Random.Range(0, this.BooksLosePrototypesList.Count)];
            }
            else if (levelId == "Levels/ChipRunner")
            {
                return ChipRunnerLosePrototypesList[UnityEngine.Random.Range(0, this.ChipRunnerLosePrototypesList.Count)];
            }
            else if (levelId == "Levels/Multiplay81")
            {
                return Multiplay81LosePrototypesList[UnityEngine.Random.Range(0, Multiplay81LosePrototypesList.Count)];
            }
            else if (levelId == "Levels/Lucky")
            {
                return this.LuckyLosePrototypesList[UnityEngine.Random.Range(0, this.LuckyLosePrototypesList.Count)];
            }
            else if (levelId == "Levels/JokerPlus2")
            {
                return this.JokerPlus2LosePrototypesList[UnityEngine.Random.Range(0, this.JokerPlus2LosePrototypesList.Count)];
            }
            else if (levelId == "Levels/JokerStrong")
            {
                return this.JokerStrongLosePrototypesList[UnityEngine.Random.Range(0, this.JokerStrongLosePrototypesList.Count)];
            }

            // An unknown level id gets a Sizzling lose prototype after the error log rather than
            // null.
            Debug.LogError("GetRandomLoosePrototype - unexpected return levelId:" + levelId);
            return SizzlingLosePrototypesList[
                UnityEngine.Random.Range(0, SizzlingLosePrototypesList.Count)];
        }

        /// <summary>
        /// The single play-time entry point: it chooses the payout first and then a spin that shows
        /// it.
        /// </summary>
        public IWinPrototypeVo GetPrototypeByBrainType(int brainType, string levelId)
        {
            // Draws 0 to 1999, the range the SumCount bands in the expectation lists are compared
            // against.
            var rnd = UnityEngine.Random.Range(0, 2000);
            var winMultiplier = this.GetWinMultiplierByBrainTypeAndRandomNumber(brainType, rnd, levelId);

            // 0 is both "the band says lose" and "nothing matched", and either way a lose
            // prototype is returned.
            if (!Mathf.Approximately(winMultiplier, 0))
            {
                return GetRandomByWinMultiplier(winMultiplier, levelId);
            }
            else
            {
                return GetRandomLoosePrototype(levelId);
            }
        }

        /// <summary>
        /// Maps a brain type and a random number to a multiplier. Each WinExpectationVo holds a
        /// MultiplierChanceList whose SumCount values are running totals, so each entry owns the
        /// half-open band from the previous total up to its own.
        /// </summary>
        private float GetWinMultiplierByBrainTypeAndRandomNumber(int brainType, int random, string levelId)
        {
            List<WinExpectationVo> list;
            if (levelId == "Levels/Sizzling")
            {
                list = SizzlingWinExpectationsList;
            }
            else if (levelId == "Levels/Books")
            {
                list = BooksWinExpectationsList;
            }
            else if (levelId == "Levels/ChipRunner")
            {
                list = ChipRunnerWinExpectationsList;
            }
            else if (levelId == "Levels/Multiplay81")
            {
                list = Multiplay81WinExpectationsList;
            }
            else if (levelId == "Levels/Lucky")
            {
                list = LuckyWinExpectationsList;
            }
            else if (levelId == "Levels/JokerPlus2")
            {
                list = JokerPlus2WinExpectationsList;
            }
            else if (levelId == "Levels/JokerStrong")
            {
                list = JokerStrongWinExpectationsList;
            }
            else
            {
                Debug.LogError("GetWinMultiplierByBrainTypeAndRandomNumber - unexpected else levelId: " + levelId);
                list = SizzlingWinExpectationsList;
            }

            // Only the first entry with the matching BrainType is searched; it returns either way,
            // so later duplicates are never reached.
            foreach (var vo in list)
            {
                if (vo.BrainType == brainType)
                {
                    // Scans from the last band down. For example, with SumCount values 300, 500
                    // and 520, random 400 returns the second multiplier (300 <= 400 < 500), random
                    // 100 returns the first, and random 520 or more matches nothing.
                    for (int i = vo.MultiplierChanceList.Count - 1; i >= 0; i--)
                    {
                        if (i == 0)
                        {
                            if (random < vo.MultiplierChanceList[i].SumCount)
                            {
                                return vo.MultiplierChanceList[i].Multiplier;
                            }
                        }
                        else
                        {
                            if (random < vo.MultiplierChanceList[i].SumCount && random >= vo.MultiplierChanceList[i - 1].SumCount)
                            {
                                return vo.MultiplierChanceList[i].Multiplier;
                            }
                        }
                    }

                    // Values at or above the last SumCount map to 0, so the part of 0 to 1999 left
                    // uncovered by the bands is the lose share for that brain type.
                    return 0;
                }
            }
            // An unknown brain type also yields 0, and so always a lose prototype.
            return 0;
        }

        /// <summary>
        /// Routes a freshly recorded spin into the matching game's pools. The runtime type must
        /// match what that game stores, because `as` yields null otherwise and the Decide method
        /// reads its IsWin directly. Unknown level ids are ignored.
        /// </summary>
        public void AddPrototype(IWinPrototypeVo prototypeVo, string levelId)
        {
            if (levelId == "Levels/Sizzling")
            {
                this.DecideAddPrototypeSizzling(prototypeVo as WinPrototypeVo);
            }
            else if (levelId == "Levels/Books")
            {
                this.DecideAddPrototypeBooks(prototypeVo as BooksWinPrototypeVo);
            }
            else if (levelId == "Levels/ChipRunner")
            {
                this.DecideAddPrototypeChipRunner(prototypeVo as ChipRunnerWinPrototypeVo);
            }
            else if (levelId == "Levels/Multiplay81")
            {
                this.DecideAddPrototypeMultiplay81(prototypeVo as WinPrototypeVo);
            }
            else if (levelId == "Levels/Lucky")
            {
                this.DecideAddPrototypeLucky(prototypeVo as LuckyWinPrototypeVo);
            }
            else if (levelId == "Levels/JokerPlus2")
            {
                this.DecideAddPrototypeJokerPlus2(prototypeVo as WinPrototypeVo);
            }
            else if (levelId == "Levels/JokerStrong")
            {
                this.DecideAddPrototypeJokerStrong(prototypeVo as JokerStrongWinPrototypeVo);
            }
        }

        /// <summary>
        /// Keeps a win only if its multiplier is whitelisted and fewer than 250 stored wins already
        /// have it; losses are kept until the pool holds 2000.
        /// </summary>
        private void DecideAddPrototypeSizzling(WinPrototypeVo prototypeVo)
        {
            if (prototypeVo.IsWin)
            {
                // IndexOf uses exact float equality, so a computed multiplier of 2.0000002 is
                // rejected even though the cap check would treat it as 2.
                if (this.WantedMultiplierSizzling.IndexOf(prototypeVo.BetWinMultiplier) == -1)
                {
                    return;
                }

                if (SizzlingWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, prototypeVo.BetWinMultiplier)) >= _maxPocetJednehoMultiplieru)
                {
                    return;
                }

                SizzlingWinPrototypesList.Add(prototypeVo);
            }
            else
            {
                // Lose spins are not filtered at all, so the first 2000 recorded are the ones
                // kept.
                if (SizzlingLosePrototypesList.Count < 2000)
                {
                    SizzlingLosePrototypesList.Add(prototypeVo);
                }
            }
        }

        /// <summary>
        /// Books splits wins in two: book-trigger spins (PadliKnihy) are capped at 50 per
        /// PocetKnih, and other wins follow the whitelist and the per-multiplier cap of 250.
        /// </summary>
        private void DecideAddPrototypeBooks(BooksWinPrototypeVo prototypeVo)
        {
            if (prototypeVo.IsWin)
            {
                if (prototypeVo.PadliKnihy)
                {
                    // The counts below include every stored win with that PocetKnih, whether or
                    // not it is flagged PadliKnihy. A PocetKnih outside 3 to 5 passes with no cap.
                    if (prototypeVo.PocetKnih == 3)
                    {
                        if (this
                                .BooksWinPrototypesList
                                .Count(x => x.PocetKnih == 3)
                            >=
                            50)
                        {
                            return;
                        }
                    }

                    if (prototypeVo.PocetKnih == 4)
                    {
                        if (this
                                .BooksWinPrototypesList
                                .Count(x => x.PocetKnih == 4)
                            >=
                            50)
                        {
                            return;
                        }
                    }

                    if (prototypeVo.PocetKnih == 5)
                    {
                        if (this
                                .BooksWinPrototypesList
                                .Count(x => x.PocetKnih == 5)
                            >=
                            50)
                        {
                            return;
                        }
                    }

                    // This check is the reverse of the one in the other branch: a book-trigger
                    // spin is stored only when its multiplier is not on the whitelist.
                    if (this.WantedMultiplierBooks.IndexOf(prototypeVo.BetWinMultiplier) != -1)
                    {
                        return;
                    }

                    this.BooksWinPrototypesList.Add(prototypeVo);
                }
                else
                {
                    // Ordinary wins need a whitelisted multiplier and room under the 250 cap.
                    if (this.WantedMultiplierBooks.IndexOf(prototypeVo.BetWinMultiplier) == -1)
                    {
                        return;
                    }

                    if (this
                            .BooksWinPrototypesList
                            .Count(x => Mathf.Approximately(x.BetWinMultiplier, prototypeVo.BetWinMultiplier))
                        >=
                        _maxPocetJednehoMultiplieru)
                    {
                        return;
                    }

                    this.BooksWinPrototypesList.Add(prototypeVo);
                }
            }
            else
            {
                // The Books lose pool stops growing at 2000 entries.
                if (this.BooksLosePrototypesList.Count < 2000)
                {
                    this.BooksLosePrototypesList.Add(prototypeVo);
                }
            }
        }

        /// <summary>
        /// Chip-chance wins are not told apart here, so they share the whitelist and the 250 cap
        /// with ordinary wins of multiplier 2.
        /// </summary>
        private void DecideAddPrototypeChipRunner(ChipRunnerWinPrototypeVo prototypeVo)
        {
            if (prototypeVo.IsWin)
            {
                if (this.WantedMultiplierChipRunner.IndexOf(prototypeVo.BetWinMultiplier) == -1)
                {
                    return;
                }

                if (this
                        .ChipRunnerWinPrototypesList
                        .Count(x => Mathf.Approximately(x.BetWinMultiplier, prototypeVo.BetWinMultiplier))
                    >=
                    _maxPocetJednehoMultiplieru)
                {
                    return;
                }

                this.ChipRunnerWinPrototypesList.Add(prototypeVo);
            }
            else
            {
                if (this.ChipRunnerLosePrototypesList.Count < 2000)
                {
                    this.ChipRunnerLosePrototypesList.Add(prototypeVo);
                }
            }
        }

        /// <summary>
        /// Same rules as Sizzling: whitelist, 250 per multiplier, and 2000 losses.
        /// </summary>
        private void DecideAddPrototypeMultiplay81(WinPrototypeVo prototypeVo)
        {
            if (prototypeVo.IsWin)
            {
                if (this.WantedMultiplierMultiplay81.IndexOf(prototypeVo.BetWinMultiplier) == -1)
                {
                    return;
                }

                if (Multiplay81WinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, prototypeVo.BetWinMultiplier)) >= _maxPocetJednehoMultiplieru)
                {
                    return;
                }

                Multiplay81WinPrototypesList.Add(prototypeVo);
            }
            else
            {
                if (Multiplay81LosePrototypesList.Count < 2000)
                {
                    Multiplay81LosePrototypesList.Add(prototypeVo);
                }
            }
        }

        /// <summary>
        /// Lucky feature wins are capped at 50 for each count of 3, 4 or 5 symbols equal to 10,
        /// then must still have a whitelisted multiplier. Ordinary wins use the whitelist and the
        /// 250 cap, and losses stop at 1000 rather than 2000.
        /// </summary>
        private void DecideAddPrototypeLucky(LuckyWinPrototypeVo prototypeVo)
        {
            if (prototypeVo.IsWin)
            {
                if (prototypeVo.IsFeature)
                {
                    // Counts the SymbolTypes entries equal to 10; any count other than 3, 4 or 5
                    // skips the bucket caps.
                    var countScattre = prototypeVo.SymbolTypes.Count(x => x == 10);

                    if (countScattre == 3)
                    {
                        if (this
                                .LuckyWinPrototypesList
                                .Count(x => x.SymbolTypes.Count(y => y == 10) == 3)
                            >=
                            50)
                        {
                            return;
                        }
                    }

                    if (countScattre == 4)
                    {
                        if (this
                                .LuckyWinPrototypesList
                                .Count(x => x.SymbolTypes.Count(y => y == 10) == 4)
                            >=
                            50)
                        {
                            return;
                        }
                    }

                    if (countScattre == 5)
                    {
                        if (this
                                .LuckyWinPrototypesList
                                .Count(x => x.SymbolTypes.Count(y => y == 10) == 5)
                            >=
                            50)
                        {
                            return;
                        }
                    }

                    // Feature wins are not capped per multiplier, only per bucket, and only after
                    // this whitelist test.
                    if (this.WantedMultiplierLucky.IndexOf(prototypeVo.BetWinMultiplier) == -1)
                    {
                        return;
                    }

                    this.LuckyWinPrototypesList.Add(prototypeVo);
                }
                else
                {
                    if (this.WantedMultiplierLucky.IndexOf(prototypeVo.BetWinMultiplier) == -1)
                    {
                        return;
                    }

                    // This count includes stored feature wins with the same multiplier, so
                    // features and ordinary wins share the 250 limit.
                    if (this
                            .LuckyWinPrototypesList
                            .Count(x => Mathf.Approximately(x.BetWinMultiplier, prototypeVo.BetWinMultiplier))
                        >=
                        _maxPocetJednehoMultiplieru)
                    {
                        return;
                    }

                    this.LuckyWinPrototypesList.Add(prototypeVo);
                }
            }
            else
            {
                // Lucky keeps at most 1000 lose spins, half the limit used by the other games.
                if (this.LuckyLosePrototypesList.Count < 1000)
                {
                    this.LuckyLosePrototypesList.Add(prototypeVo);
                }
            }
        }

        /// <summary>
        /// Same rules as Sizzling with the JokerPlus2 whitelist.
        /// </summary>
        private void DecideAddPrototypeJokerPlus2(WinPrototypeVo prototypeVo)
        {
            if (prototypeVo.IsWin)
            {
                if (this.WantedMultiplierJokerPlus2.IndexOf(prototypeVo.BetWinMultiplier) == -1)
                {
                    return;
                }

                if (this
                        .JokerPlus2WinPrototypesList
                        .Count(x => Mathf.Approximately(x.BetWinMultiplier, prototypeVo.BetWinMultiplier))
                    >=
                    _maxPocetJednehoMultiplieru)
                {
                    return;
                }

                this.JokerPlus2WinPrototypesList.Add(prototypeVo);
            }
            else
            {
                if (this.JokerPlus2LosePrototypesList.Count < 2000)
                {
                    this.JokerPlus2LosePrototypesList.Add(prototypeVo);
                }
            }
        }

        /// <summary>
        /// Feature wins are capped at 250 per flag and skip the whitelist; plain wins need a
        /// whitelisted multiplier and room under 250. A prototype with both flags is handled only
        /// as low.
        /// </summary>
        private void DecideAddPrototypeJokerStrong(JokerStrongWinPrototypeVo prototypeVo)
        {

            if (prototypeVo.IsWin)
            {
                if (prototypeVo.IsFeatureLow)
                {
                    if (this.JokerStrongWinPrototypesList.Count(x => x.IsFeatureLow) >= _maxPocetJednehoMultiplieru)
                    {
                        return;
                    }
                }
                else if (prototypeVo.IsFeatureHigh)
                {
                    if (this.JokerStrongWinPrototypesList.Count(x => x.IsFeatureHigh) >= _maxPocetJednehoMultiplieru)
                    {
                        return;
                    }
                }
                else
                {
                    if (this.WantedMultiplierJokerStrong.IndexOf(prototypeVo.BetWinMultiplier) == -1)
                    {
                        return;
                    }

                    // The count does not exclude feature entries, so stored features with the same
                    // multiplier use up room for plain wins.
                    if (this.JokerStrongWinPrototypesList.Count(x =>
                            Mathf.Approximately(x.BetWinMultiplier, prototypeVo.BetWinMultiplier)) >=
                        _maxPocetJednehoMultiplieru)
                    {
                        return;
                    }
                }

                this.JokerStrongWinPrototypesList.Add(prototypeVo);
            }
            else
            {
                if (this.JokerStrongLosePrototypesList.Count < 2000)
                {
                    this.JokerStrongLosePrototypesList.Add(prototypeVo);
                }
            }
        }

        /// <summary>
        /// Writes the current win and lose pools of each listed game to Assets/Resources,
        /// overwriting the files InitWinData later loads. Unknown ids are skipped.
        /// </summary>
        public void GenerateBinaryFilesByLevelId(params string[] levelIds)
        {
            // A null or empty argument writes nothing.
            if (levelIds != null && levelIds.Length > 0)
            {
                foreach (var levelId in levelIds)
                {
                    if (levelId == "Levels/Sizzling")
                    {
                        this.BinarySerialize(SizzlingWinPrototypesList, SizzlingWinFilePath);
                        this.BinarySerialize(SizzlingLosePrototypesList, SizzlingLoseFilePath);
                    }
                    else if (levelId == "Levels/Books")
                    {
                        this.BinarySerialize(BooksWinPrototypesList, BooksWinFilePath);
                        this.BinarySerialize(BooksLosePrototypesList, BooksLoseFilePath);
                    }
                    else if (levelId == "Levels/ChipRunner")
                    {
                        this.BinarySerialize(ChipRunnerWinPrototypesList, ChipRunnerWinFilePath);
                        this.BinarySerialize(ChipRunnerLosePrototypesList, ChipRunnerLoseFilePath);
                    }
                    else if (levelId == "Levels/Multiplay81")
                    {
                        this.BinarySerialize(Multiplay81WinPrototypesList, Multiplay81WinFilePath);
                        this.BinarySerialize(Multiplay81LosePrototypesList, Multiplay81LoseFilePath);
                    }
                    else if (levelId == "Levels/Lucky")
                    {
                        this.BinarySerialize(LuckyWinPrototypesList, LuckyWinFilePath);
                        this.BinarySerialize(LuckyLosePrototypesList, LuckyLoseFilePath);
                    }
                    else if (levelId == "Levels/JokerPlus2")
                    {
                        this.BinarySerialize(JokerPlus2WinPrototypesList, JokerPlus2WinFilePath);
                        this.BinarySerialize(JokerPlus2LosePrototypesList, JokerPlus2LoseFilePath);
                    }
                    else if (levelId == "Levels/JokerStrong")
                    {
                        this.BinarySerialize(JokerStrongWinPrototypesList, JokerStrongWinFilePath);
                        this.BinarySerialize(JokerStrongLosePrototypesList, JokerStrongLoseFilePath);
                    }
                }
            }

        }

        /// <summary>
        /// Writes an object with BinaryFormatter to a file path. Only SerializationException is
        /// caught and logged; other exceptions, such as a missing directory thrown by the
        /// FileStream constructor, reach the caller.
        /// </summary>
        public void BinarySerialize(object serializedObject, string path)
        {
            // FileMode.Create truncates an existing file, so a failed write can leave a partial or
            // empty data file behind.
            Stream stream = new FileStream(path, FileMode.Create);
            BinaryFormatter bformatter = new BinaryFormatter();

            try
            {
                bformatter.Serialize(stream, serializedObject);
            }
            catch (System.Runtime.Serialization.SerializationException e)
            {
                Debug.LogError("Failed to serialize. Reason: " + e.Message);
            }
            finally
            {
                // Runs whether or not serialization succeeded, so the file handle is released.
                stream.Close();
            }
        }

        /// <summary>
        /// Reads a BinaryFormatter payload from a TextAsset in any Resources folder. It returns a
        /// fresh empty T when the asset is missing or a SerializationException occurs, which is why
        /// T must have a parameterless constructor.
        /// </summary>
        public T BinaryDeserialize<T>(string path) where T : new()
        {
            // Resources.Load takes a path relative to a Resources folder without the file
            // extension, so "SizzlingWinData" finds SizzlingWinData.txt.
            var dataset = (TextAsset)Resources.Load(path, typeof(TextAsset));

            if (dataset != null)
            {
                // TextAsset.bytes exposes the raw file content, which lets a binary payload be
                // stored under a .txt extension.
                Stream stream = new MemoryStream(dataset.bytes);

                try
                {
                    BinaryFormatter bformatter = new BinaryFormatter();

                    // The finally block still closes the stream after this return value has been
                    // computed.
                    return (T)bformatter.Deserialize(stream);
                }
                catch (System.Runtime.Serialization.SerializationException e)
                {
                    Debug.LogError("Failed to deserialize. Reason: " + e.Message);
                }
                finally
                {
                    stream.Close();
                }
            }

            // Reached on both the missing-asset and the failure paths, so callers never receive
            // null from here.
            return new T();
        }

        /// <summary>
        /// Writes one game's win pool statistics to the Unity console: the count stored for each
        /// whitelisted multiplier, any per-bucket or per-feature counts, and the pool total. It
        /// needs Start to have run, since it iterates the whitelists.
        /// </summary>
        public void Logguj(string levelId)
        {
            if (levelId == "Levels/Sizzling")
            {
                foreach (var wm in WantedMultiplierSizzling)
                {
                    // Uses Mathf.Approximately, so these counts can include entries that the exact
                    // IndexOf test in AddPrototype would not have matched.
                    Debug.Log(wm + " -  " + SizzlingWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, wm)));
                }

                Debug.Log("CELKOM: "+SizzlingWinPrototypesList.Count);
            }
            else if (levelId == "Levels/Books")
            {
                foreach (var wm in this.WantedMultiplierBooks)
                {
                    Debug.Log(wm + " -  " + this.BooksWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, wm)));
                }
                Debug.Log("knihy 3 -  " + this.BooksWinPrototypesList.Count(x => x.PocetKnih == 3));
                Debug.Log("knihy 4 -  " + this.BooksWinPrototypesList.Count(x => x.PocetKnih == 4));
                Debug.Log("knihy 5 -  " + this.BooksWinPrototypesList.Count(x => x.PocetKnih == 5));
                Debug.Log("CELKOM: " + this.BooksWinPrototypesList.Count);
            }
            else if (levelId == "Levels/ChipRunner")
            {
                foreach (var wm in this.WantedMultiplierChipRunner)
                {
                    Debug.Log(wm + " -  " + this.ChipRunnerWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, wm)));
                }
                // Counts entries with the same filter as the -1 request in
                // GetRandomByWinMultiplier, so it shows how many chip-chance spins are available
                // to draw.
                Debug.Log("ChipChance: " + this.ChipRunnerWinPrototypesList.Count(x => x.IsChipChance && Mathf.Approximately(x.BetWinMultiplier, 2)));
                Debug.Log("CELKOM: " + this.ChipRunnerWinPrototypesList.Count);
            }
            else if (levelId == "Levels/Multiplay81")
            {
                foreach (var wm in this.WantedMultiplierMultiplay81)
                {
                    Debug.Log(wm + " -  " + this.Multiplay81WinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, wm)));
                }
                Debug.Log("CELKOM: " + this.Multiplay81WinPrototypesList.Count);
            }
            else if (levelId == "Levels/Lucky")
            {
                foreach (var wm in this.WantedMultiplierLucky)
                {
                    Debug.Log(wm + " -  " + this.LuckyWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, wm)));
                }
                // These three counts match the bucket caps of 50 applied in
                // DecideAddPrototypeLucky.
                Debug.Log("scattre 3 -  " + this.LuckyWinPrototypesList.Count(x => x.SymbolTypes.Count(y => y == 10) == 3));
                Debug.Log("scattre 4 -  " + this.LuckyWinPrototypesList.Count(x => x.SymbolTypes.Count(y => y == 10) == 4));
                Debug.Log("scattre 5 -  " + this.LuckyWinPrototypesList.Count(x => x.SymbolTypes.Count(y => y == 10) == 5));
                Debug.Log("CELKOM: " + this.LuckyWinPrototypesList.Count);
            }
            else if (levelId == "Levels/JokerPlus2")
            {
                foreach (var wm in this.WantedMultiplierJokerPlus2)
                {
                    Debug.Log(wm + " -  " + this.JokerPlus2WinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, wm)));
                }
                Debug.Log("CELKOM: " + this.JokerPlus2WinPrototypesList.Count);
            }
            else if (levelId == "Levels/JokerStrong")
            {
                foreach (var wm in this.WantedMultiplierJokerStrong)
                {
                    Debug.Log(wm + " -  " + this.JokerStrongWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, wm)));
                }
                // The feature sets are capped at 250 each in DecideAddPrototypeJokerStrong and
                // drawn by the -1 and -2 requests.
                Debug.Log("Feature game low  -  " + this.JokerStrongWinPrototypesList.Count(x => x.IsFeatureLow));
                Debug.Log("Feature game high  -  " + this.JokerStrongWinPrototypesList.Count(x => x.IsFeatureHigh));
                Debug.Log("CELKOM: " + this.JokerStrongWinPrototypesList.Count);
            }
        }
    }
}
