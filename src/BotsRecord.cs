/*
 * Fills a list of rival rows, each a BotLine given a random nickname, a random flag sprite and a
 * height set around the player's saved record. BotsNick splits one comma-separated string into a
 * static name array once and hands names out by index. BotsRecord spawns its rows in Awake, then
 * in Start uses a static counter and the record to decide whether to reroll them. ReloadBots
 * builds each name and gets its height from GetHeight, which keeps every height at least 4 units
 * from those already handed out in the same pass.
 */
using UnityEngine;

public class BotsNick : MonoSingleton<BotsNick> {
	/// <summary>
	/// Names are split on commas alone, so none of them may contain a comma.
	/// </summary>
	private static string nicks = "Hightower,PapaSmurf,57Pixels,HogButcher,PepperLegs,Houston,PinballWizard,Genius,Hyper,Pluto," +
		"Alpha,Jester,Pogue,AirportHobo,Jigsaw,Prometheus,BeardedAngler,Joker'sGrin,PsychoThinker,BeetleKing,Judge,Pusher," +
		"Bitmap,JunkyardDog,RiffRaff,Blister,K-9,Roadblock,Bowie,Keystone,Rooster,Bowler,Kickstart,Sandbox,Breadmaker,KillSwitch," +
		"Scrapper,Broomspun,Kingfisher,Screwtape,Buckshot,Kitchen,SexualChocolate,Bugger,Knuckles,ShadowChaser,Cabbie,LadyKiller," +
		"SGladiator,CandyButcher,LiquidScience,Shooter,CapitalF,LittleCobra,Sidewalk,Captain,LittleGeneral,SkullCrusher,CelticCharger," +
		"LordNikon,SkyBully,CerealKiller,LordPistachio,SlowTrot,ChicagoBlackout,MadIrishman,SnakeEyes,Thunder,MadJack,SnowHound,Chuckles," +
		"MadRascal,SofaKing,Commando,Manimal,Speedwell,CoolWhip,Marbles,SpiderFuji,Cosmo,MarriedMan,SpringheelJack,CrashOverride," +
		"Marshmallow,Squatch,CrashTest,Mental,StackerofWheat,CrazyEights,MercuryReborn,SugarMan,CrissCross,Midas,SuicideJockey,CrossThread," +
		"MidnightRambler,Swampmasher,Cujo,MidnightRider,Swerve,DancingMadman,MindlessBobcat,Tacklebox,Dangle,Mr.44,TakeAway,DarkHorse," +
		"Mr.Fabulous,TanStallion,DayHawk,Mr.Gadget,TheChinaWall,DesertHaze,Mr.Lucky,TheDude,Digger,Mr.Peppermint,TheFlyingMouse,DiscoThunder," +
		"Mr.Spy,TheHappyJock,DiscoPotato,Mr.Thanksgiving,TheHowlingSwede,Dr.Cocktail,Mr.Wholesome,Thrasher,Dredd,MudPieMan,Toe,Dropkick," +
		"MuleSkinner,Toolmaker,DropStone,Murmur,ToughNut,DrugstoreCowboy,Nacho,Trip,EasySweep,NaturalMess,Troubadour,ElectricPlayer," +
		"Necromancer,TurnipKing,Esquire,Neophyte,Twitch,FastDraw,Nessie,VagabondWarrior,Flakes,NewCycle,Voluntary,Flint,NicknameMaster," +
		"Vortex,Freak,NightmareKing,Washer,GasMan,NightTrain,WaylayDave,Glyph,OldManWinter,Wheels,GraveDigger,OldOrangeEyes,WoodenMan,Guillotine," +
		"OldRegret,WooWoo,Gunhawk,OnionKing,YellowMenace,HighWarrior,Osprey,ZeroCharisma,HighlanderMonk,Overrun,ZestyDragon,Zod," +
    "Mammoth2,Blinker,FearLeSS,Slug-em-dog,RawSkills,Danqqqqq,3P-own,VileHero,Predator,FreakyRatbuster,NeoGermal," +
    "FireBrang,FatsyBear,HolyCombo,ThickSKN,DarkMatter,BuffFreak,HOV,2ndHandJoe,ThermalMode,Flotsams54,RedneckGiorgio,CodeExia,Roadspike,Mechani-Man,KazamiofTruth,Gbbledgoodk,HighBeam,EyeDevil,SwingSetter,TeaKettle,MrOnsTr,WranglerJim," +
    "FlintCast-Iron,Kinged,Lucifurious,LewdDice,RZR," +
    "LerveDr,FlyswatBriggs,Legacy,ShadeNightman,PPDubs,Prone,ScoobyDid,Stealth,Slinger,PreachMan,Unseen,CrossingGuard,BadBond,Force,FRMhndshk,EasyMac,Sky,SkyGod,Toxic-oxide,Silent,GiddeeUP,IrishDze,Apex,DragonBlood,TseTseGuy,Shay,IceDog,DallasFoxface,Sloth,LoungeMaster,Sokol,DeathDancer,ZorkleSporkle,Skool,PompeiiUnicorn,NoiseToy,Flash,AchillesMountain,WhipChu,Elektrik,BadBadminton,SlySilvermoon,LocKz,THRESHmSTR,TinMutt,ReiGnZ,High-Fructose,SweetBacon,Coldy,Sepukku,CrazyRox,Beo,ValleyGuardian,1stDegree,Ice,Sw00sh,BomCrossed,Unleashed,Ba1t,SickSaurus,Corny,SneakerKid,MadViral,Steel,ShadowFax,ClangGlyph,Ex0tic,Hermopolis,xFRST,VPR,ManManMan,Mosquit-No,LyRz,Firedog,ELLerG!c,Lime,GermanCoach,HexPanther,Energy,Y0dler,xSTORMx,Blade,WeldMaster,DieSlice,Tunez,SteelCutToe,FreeHam,Truth,Forger,Dr.JamMan,Lskeee,BlackWalnut,SeattleJay,Pexxious,Journeyman,RDTN,Venious,Plegasus,Whip2T,Grotas,CarrotJoker,Skirble,Sherm,Switch,Solitaire,Gro,HoboSamurai,Prof.Smirk,Indestructible,GoodWilliam,GuTzd,KamikazeGrandma,InfiniteHole,AreEssTee,Badgerthe,Sw33per,SirSquire,MauveCactus,HiddenTree,Deano,Bruh,AxelRoad,UncleBuddy,Fadey,Goldman,Copilot,Z-Boy,Fl00d,Bones,DZE,DangerMenace,Vermilion,Muzish,Hang11,TrinitySoul,Cooger,DeliciousWing,BlackExcalibur,Kazmii,Doz,Risen,AirportHoboXD,PrezDog,ShadowDancer,Cumulo,BakedZD,360,Sleepwalker," +
    "MotherHen,Hairpin,CloverDragon,Teeder,QueenBee,Ladysmith,Drift,42ndStreet,Snapdragon,MotherNight,Heartbreaker,Coffee,TheBeekeeper,RacyLady,Lightweight,Duchess,Abiss,SneakyLady,Moxie,Heavenly,ContraryMary,Tomcat,RaggedyAnn,LittleDrun,Eerie,AcidQueen,SoiledDove,Hemlock,CoolWhip,ToyTown,RollerGirl,Loot,EasyStreet,AlleyCat,Solitaire,NewYorkMood,Highway,Cream,Trash,RomancePrincess,LowVoltage,EmeraldGoddess,AllNatural,Spellbinder,Nibbler,Nightingale,CrumbCake,TreasureDevil,Rook,MafiaPrincess,Essex,Backstreet,Spitfire,NoisyGirl,HomerunDiva,Curio,Trixie,Rope,Magenta,EyeCandyKitten,Barbwire,Spoiler,Nola,Impulse,Dahlia,TroubledChick,RunwayDarling,Manly,FelineDevil,Bleach,SpookyElectric,Nutmeg,IndigoRed,Dandelion,Tweety,LittleHelper,FeralFilly,Bleachers,SpunkyChick,Oblivion,InnocentGhost,DarksideHooker,Twinkle,SaturnExtreme,MetalLady,FindItGirl,Bleeker,StarJammer,OpulentGamer,InstantStar,Delicious,Undergrad,SassyMuffin,Microwave,Firecracker,Blink,StarKiller,Palomino,DigitalGoddess,VideoGameHeroine,Scratch,Mirage,Firefly,Bliss,SteelHeart,PeanutButter,IronButterfly,Delirium,Vixen,Scuffs,MissFixIt,Flashpoint,Boost,Stickers,Pepper,JadeFox,Demo,VoodooQueen,Serendipity,MissLucky,Freesia,Burn,StickShift,PetiteBeauty,Jersey,DemolitionQueen,Whipsaw,ShadyLady,MissMurder,Frenzy,CallBackQueen,PinkNightmare,Kabuki,Despair,Whistler,Shamrock,MissMustard,Frosty,CampfireMama,SugarHiccup,PinupDiva,KamikazeGranny,DevineMelon,WhiteSwan,Shivers,MoonCricket,FuzzyLogicHottie,CanaryAppleRed,SunRunner,Pitfall,KimonoGoddess,DewdropDoll,WiccanTrouble,ShowOff,Moonflower,GentleAvenger,Chameleon,Sweetness,Pixie,Ladybird,Dez,WildcatTalent,SilverCup,MoonOrchid,GoldenCougar,Chapstick,SwedishPixie,Pockets,LadyFantastic,Domino,WildHair,Skylark,MorbidAngel,GothicSlacker,Charms,TallSally,Proper,LadyInRed,Destroyer,WindedOnFriday,SleekAssassin,MostWanted,Granola,ClassyDancer,Tangerine,Purity,LadyPomegranate,DreamKiller,Wings,WoodlandBeauty,HedgeH0g2,ButterQuest,SkittleMine,BadBunny,WillowDragon,SmartieQuest,ChipQueen,ReedLady,DriftDetector,StreetSquirrel,WhiteSnare,NightMagnet,RoarSweetie,PoppyCoffee,PolarBee,RacyLion,LightLion,SubzeroTaffy,ChasmFace,MintNess,PixieSoldier,DuckDuck,MumMary,LifeRobber,KillahGoose,DaffyGirl,EerieMizzen,AcidGosling,FennelDove,JellyCamber,ArsenicCoo,CoolIris,ToyDogwatch,RollerTurtle,MarigoldLoot,ViciousStreet,AlleyFrog,MoonSolitaire,NewYorkWinder,Gullyway,SnowCream,TrashSling,RomanceGuppy,SunVolt,GreenScavenger,NaturalGold,SpellTansy,LavaNibbler,PhoenixTetra,TulipCake,DevilBlade,FireFish,SiennaPrincess,TwinBlaze,BackBett,BugFire,NoiseFire,KoiDiva,WidowCurio,TrixiePhany,EmberRope,PinkHopper,BlacKitten,CongoWire,BettyCricket,ClubNola,ImpulsiveFlower,DahliaBumble,DevilChick,DarlingPeacock,RenoMonarch,FireFeline,FlameOUT,Yellowjacket,NutmegRiot,RedMouth,VenusLion,NemesisX,BloodEater,LunarTreat,FeralMayhem,TerrorMaster,SpunkyComet,FiendOblivion,GreenGhost,DarksideOrbit,TwinkleCutlass,ElectricSaturn,MetalStar,PearlGirl,CoB@lt,LunaStar,DiamondGamer,StarSword,CupidDust,WinterBite,SassBurst,MicroStar,FireBite,MudEye,Starshine,StormCake,CosmicPresence,DigitalEquinox,TwisterHero,StarScratch,RetroMirage,BlackFirefly,DakotaBliss,SteelSolstice,Blackfire,TexasButterfly,BlizzardVixen,GenevaCuffs,MissTwilight,CirrusFlash,ParisBoost,StarZen,PepperBurst,LondonFox,DemoZero,VoodooCyclone,TokyoDream,LuckyAurora,TwistyDew,DallasBurn,BangShift,PetiteFlurry,NuevaNova,GingerChaos,ShipWhip,ShadyPrairie,MurderMatter,CloudFrenzy,MilanCallBack,FireBerry,PinkStream,RomaKabuki,LightDespair,SunnySnap,AustinShamrock,MissNova,FrostySunshine,AthensFire,ParallaxSugar,AquaMonsoon,BerlinKamikaze,DivineQuasar,BreezyMustang,BombayShivers,VirgoMoon,FuzzyRainbow,KawaiiRed,SunLeo,SandWhiskers,X-Dew,WiccanThunder,CaliYacht,MoonRadar,IcyAvenger,LilacLizard,TrueSweetness,SnowflakePixie,RosieBird,DezNorth,JettaTalent,SilverRose,MoonLaser,GoldBentley,DaisyStick,PixieTaze,PocketMazda,BlackFantastic,DominoCombat,WildTesla,SkyDahlia,FLAKAngel,GothicGucci,VenomPetunia,SWATHoney,PepperPrada,LadyPetal,HelmetDestroyer,FridayFerrari,LeafAssassin,KevlarWanted,DoveDolce,DanceBloom,OrangeTeflon,Versace-Cat,LadyQ,KillerGrenade,BambiBenz";

	/// <summary>
	/// Static and shared by every caller; it stays null until a BotsNick has run Awake.
	/// </summary>
	public static string[] nicksArray;

	void Awake () {
	  if (nicksArray == null) {
	    nicksArray = nicks.Split (',');
	  }
	}

	/// <summary>
	/// There is no range check here: num must be in 0..nicksArray.Length-1, which ReloadBots meets
	/// by drawing with the int Random.Range, whose upper bound is exclusive.
	/// </summary>
	public string GetNick (int num) {
	  return nicksArray[num];
	}
}

public class BotsRecord : MonoBehaviour {
	[SerializeField]
	private GameObject BotsPrefab;
	[SerializeField]
	private int CountBots = 8;
	[SerializeField]
	private Sprite[] Flags;

	private BotLine[] Bots;
	
	/// <summary>
	/// Static, so it survives scene reloads and lets Start reroll the bots only on some loads.
	/// </summary>
	public static int CountReload = 0;
	private float[] cacheHeight;

	/// <summary>
	/// Each copy of BotsPrefab must carry a BotLine; rows are stored in creation order, and that
	/// order sets their height band.
	/// </summary>
	void Awake () {
	  Bots = new BotLine[CountBots];
	  GameObject tempBot;
	  for (int i = 0; i < CountBots; i++) {
	    tempBot = Instantiate (BotsPrefab, transform);
	    Bots[i] = tempBot.GetComponent<BotLine> ();
	  }
	}

	void Start () {
	  float currentScore = SaveManager.GetCurrentRecord ();
	  float maxHeight = BotLine.MaxHeight + 1;
	  // Trace: Start 1 sees 0, rerolls and sets 1; Starts 2 to 6 raise the counter to 2..6; Start
	  // 7 sees 6 and rerolls. So without a record above BotLine.MaxHeight + 1, the bots change
	  // every sixth Start.
	  if (CountReload == 0 || CountReload == 6 || currentScore > maxHeight) {
	    CountReload = 1;
	    ReloadBots ();
	  } else {
	    CountReload++;
	  }
	}

	private void ReloadBots () {
	  // A fresh cache is made for each reroll; slots left at 0 count as empty in GetHeight.
	  cacheHeight = new float[Bots.Length];

	  float currentScore = SaveManager.GetCurrentRecord ();
	  // With ScoreX = 4 the floor is the integer division 150 / 4 = 37.
	  if (currentScore < 150 / (int)Constant.ScoreX) {
	    currentScore = 150 / (int)Constant.ScoreX;
	  }

	  for (int i = 0; i < Bots.Length; i++) {
	    // Below a score of 200, the row at index 4 gets no UpdateData call and its cache slot
	    // stays 0.
	    if (currentScore < 200 && i == 4) {
	      continue;
	    }

	    float botHeight = GetHeight (currentScore, i);

	    string nick;
	    // The int Random.Range(0, 101) gives 0..100, so > 85 hits 15 of 101 draws, and the suffix
	    // is 82..98 because 99 is excluded.
	    nick = Random.Range (0, 101) > 85 ? Random.Range (82, 99).ToString () : string.Empty;
	    if (nick.Equals (string.Empty)) {
	      // Tried only when there is no first suffix: 30 of 101 draws add 1..998, which leaves
	      // about 60% of names with no number.
	      nick = Random.Range (0, 101) > 70 ? Random.Range (1, 999).ToString () : string.Empty;
	    }
	    nick = MonoSingleton<BotsNick>.Single.GetNick (Random.Range (0, BotsNick.nicksArray.Length)) + nick;

	    // The values 51..100 are 50 of 101 draws, so just under half the names start with a
	    // lowercase letter.
	    if (Random.Range (0, 101) > 50) {
	      nick = char.ToLowerInvariant (nick[0]) + nick.Substring (1);
	    }

	    // Flags must not be empty, or the index 0 drawn from Random.Range(0, 0) is out of range.
	    Bots[i].UpdateData (nick, Flags[Random.Range (0, Flags.Length)], botHeight);
	  }
	}

	/// <summary>
	/// The row index picks a band, then the value is nudged up until it is at least 4 from every
	/// cached height, and it is stored in slot count.
	/// </summary>
	private float GetHeight (float current, int count) {
	  float newCal = 0;
	  float quarter = current / 100 / 2;

	  // Uses the int overload, whose upper bound is excluded: with current 1000 the height is
	  // 10..989.
	  if (count <= 2) {
	    newCal = Random.Range (10, (int)current - 10);
	  } else if (count <= 5) {
	    // Uses the float overload, whose bounds are included: with current 1000, quarter = 5 and
	    // the bound is 5 / 2 * (70 / 4 = 17) = 42.5, giving 957.5..996.
	    newCal = current - Random.Range (4, quarter / 2 * (70 / (int)Constant.ScoreX));
	  } else {
	    // With current 1000 the bound is 5 / 10 * (80 / 4 = 20) = 10, giving 1004..1010.
	    newCal = current + Random.Range (4, quarter / 10 * (80 / (int)Constant.ScoreX));
	  }

	  for (int i = 0; i < cacheHeight.Length; i++) {
	    if (cacheHeight[i] > 0) {
	      float delta = Mathf.Abs (cacheHeight[i] - newCal);
	      if (delta < 4) {
	        newCal += 4;
	        // Setting i to -1 restarts the scan at 0, because the shifted value may now hit a slot
	        // already checked: with {500, 504} cached, 501 becomes 505, then 509.
	        i = -1;
	      }
	    }
	  }

	  cacheHeight[count] = newCal;
	  return newCal;
	}
}
