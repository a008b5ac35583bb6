/*
 * Keeps numeric progress values in PlayerPrefs, each stored as an AES.Encrypt string under its own
 * key and salt. Every value also has a static string cache holding its B64X encoding. A getter
 * fills its cache from PlayerPrefs on the first call; later calls only decode and parse it, and a
 * setter refreshes both cache and PlayerPrefs together. SetStartSetting and AdaptiveOldSave each
 * do their work only while a flag key is not 1. The first resets all prefs to defaults, and the
 * second moves older plain-number keys into the encrypted form.
 */
using UnityEngine;

public static class SaveManager {
    //---------------------------------------
    private static string _height   = "-1";
    private static string _oldHeight= "-1";
    private static string _money    = "-1";
    //---------------------------------------
    private static string _currentWipe  = "-1";
    private static string _speedUpdate  = "-1";
    private static string _oldSpeedUpdate = "-1";
    private static string _fuelUpdate   = "-1";
    private static string _oldFuelUpdate  = "-1";
    private static string _earnUpdate   = "-1";
    private static string _offUpdate    = "-1";


    //-------------------------------------------------
    //--------------------Methods----------------------
    //-------------------------------------------------
    public static void SetStartSetting() {
        string key = "StartSetting_2.0_Final";
        int db = PlayerPrefs.GetInt(key);
        // While the flag is not 1, every PlayerPrefs key is deleted, sound and haptics are set to
        // 1 and AdsRemove to 0, and then the flag is saved so later calls do nothing. Because this
        // deletes every key, including any AdaptiveOldSave would migrate, the order in which
        // callers run the two methods matters.
        if(db != 1) {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("SoundOn", 1);
            PlayerPrefs.SetInt("HapticOn", 1);
            PlayerPrefs.SetInt("AdsRemove", 0);
            PlayerPrefs.SetInt(key, 1);
            PlayerPrefs.Save();
        }
    }

    //-------------------------------------------------
    public static void AdaptiveOldSave() {
        string key = "ChecksMoney";
        int db = PlayerPrefs.GetInt(key);
        // The first step has its own flag and folds an older integer score into TotalMoney.
        // Mathf.Abs makes a stored -50 add 50.
        if(db != 1) {
            // Old plain scores are added onto the total, plain or encrypted, and the plain value is
            // zeroed so it is not added twice. A plain total is encrypted by the next step.
            int money = Mathf.Abs(PlayerPrefs.GetInt("TotalScore"));
            if(money > 0) {
                PlayerPrefs.SetInt("TotalScore", 0);
                long plain;
                if(long.TryParse(PlayerPrefs.GetString("TotalMoney"), out plain)) {
                    PlayerPrefs.SetString("TotalMoney", (plain + money).ToString());
                } else {
                    // SetMoney reads the current total through GetMoney, decrypting it, and stores
                    // that total plus money, encrypted again.
                    SetMoney(money);
                }
            }
            PlayerPrefs.SetInt(key, 1); PlayerPrefs.Save();
        }
        key = "ChecksSaves";
        db = PlayerPrefs.GetInt(key);
        // The second step has a separate flag and switches haptics on. Each older value greater
        // than zero is rewritten through its setter, so it ends up encrypted and cached, while
        // zero or negative values are left untouched.
        if(db != 1) {
            PlayerPrefs.SetInt("HapticOn", 1);
            float record = PlayerPrefs.GetFloat("PlayerRecord");
            if(record > 0f) {
                SetCurrentRecord(record);
            }
            int height = PlayerPrefs.GetInt("OldHeight");
            if(height > 0) {
                SetOldHeight(height);
            }
            int wipe = PlayerPrefs.GetInt("CurrentWipe");
            if(wipe > 0) {
                SetCurrentWipe(wipe);
            }
            // Several old integer keys share their names with the strings the setters write
            // (UpgrEarnings, UpgrMining, UpgrFuel, UpgrFuel_Old, UpgrSpeed, UpgrSpeed_Old). So
            // each is read before its setter overwrites that key.
            int upgearn = PlayerPrefs.GetInt("UpgrEarnings");
            if(upgearn > 0) {
                SetEarnUpdate(upgearn);
            }
            int upgoff = PlayerPrefs.GetInt("UpgrMining");
            if(upgoff > 0) {
                SetOfflineUpdate(upgoff);
            }
            int upgfuel = PlayerPrefs.GetInt("UpgrFuel");
            if(upgfuel > 0) {
                SetFuelUpdate(upgfuel);
            }
            int upgfueld = PlayerPrefs.GetInt("UpgrFuel_Old");
            if(upgfueld > 0) {
                SetOldFuelUpdate(upgfueld);
            }
            int upgsp = PlayerPrefs.GetInt("UpgrSpeed");
            if(upgsp > 0) {
                SetSpeedUpdate(upgsp);
            }
            int upgsps = PlayerPrefs.GetInt("UpgrSpeed_Old");
            if(upgsps > 0) {
                SetOldSpeedUpdate(upgsps);
            }

            try {
                string tm = PlayerPrefs.GetString("TotalMoney");
                long value;
                long.TryParse(tm, out value);
                // A TotalMoney that still parses as a positive plain number, as the first step's
                // plain branch leaves it, is encrypted in place with the money key and salt. If
                // TryParse fails, value is 0 and nothing is written. The _money cache is not
                // touched here.
                if(value > 0) {
                    PlayerPrefs.SetString
                        ("TotalMoney", AES.Encrypt(tm, "MONEY_KEY_PLACEHOLDER", "MONEY_SALT_PLACEHOLDER"));
                }
            } finally {}

            PlayerPrefs.SetInt(key, 1); PlayerPrefs.Save();
        }
    }

    //-------------------------------------------------
    //-------------------SetMethods--------------------
    //-------------------------------------------------
    public static void SetCurrentRecord(float record) {
        // Every setter follows one pattern: format the number with ToString, cache its B64X
        // encoding, then store the AES.Encrypt result under the value's own PlayerPrefs key with
        // that value's key and salt. None of them calls PlayerPrefs.Save.
        string key = record.ToString();
        _height    = B64X.Encode(key);
        key        = AES.Encrypt(key, "HEIGHT_KEY_PLACEHOLDER", "HEIGHT_SALT_PLACEHOLDER");
        PlayerPrefs.SetString("HeightRecord", key);
    }
    public static void SetOldHeight(int height) {
        string key  = height.ToString();
        _oldHeight  = B64X.Encode(key);
        key         = AES.Encrypt(key, "OLD_HEIGHT_KEY_PLACEHOLDER", "OLD_HEIGHT_SALT_PLACEHOLDER");
        PlayerPrefs.SetString("OldHeightRecord", key);
    }

    //-------------------------------------------------
    public static void SetMoney(long score) {
        // SetMoney adds rather than replaces: 100 stored and SetMoney(25) store 125, and a
        // negative score lowers the total. GetMoney loads the cache first, so calling this before
        // any getter still starts from the saved total.
        long money = GetMoney();
        string key = (money + score).ToString();
        _money     = B64X.Encode(key);
        key        = AES.Encrypt(key, "MONEY_KEY_PLACEHOLDER", "MONEY_SALT_PLACEHOLDER");
        PlayerPrefs.SetString("TotalMoney", key);
    }

    //-------------------------------------------------
    public static void SetCurrentWipe(int step) {
        string key   = step.ToString();
        _currentWipe = B64X.Encode(key);
        key          = AES.Encrypt(key, "WIPE_KEY_PLACEHOLDER", "WIPE_SALT_PLACEHOLDER");
        PlayerPrefs.SetString("CurrentWipeNew", key);
    }
    public static void SetSpeedUpdate(int lvl) {
        string key    = lvl.ToString();
        _speedUpdate  = B64X.Encode(key);
        key           = AES.Encrypt(key, "SPEED_KEY_PLACEHOLDER", "SPEED_SALT_PLACEHOLDER");
        PlayerPrefs.SetString("UpgrSpeed", key);
    }
    public static void SetOldSpeedUpdate(int lvl) {
        string key       = lvl.ToString();
        _oldSpeedUpdate  = B64X.Encode(key);
        key              = AES.Encrypt(key, "OLD_SPEED_KEY_PLACEHOLDER", "OLD_SPEED_SALT_PLACEHOLDER");
        PlayerPrefs.SetString("UpgrSpeed_Old", key);
    }
    public static void SetFuelUpdate(int lvl) {
        string key = lvl.ToString();
        _fuelUpdate = B64X.Encode(key);
        key = AES.Encrypt(key, "FUEL_KEY_PLACEHOLDER", "FUEL_SALT_PLACEHOLDER");
        PlayerPrefs.SetString("UpgrFuel", key);
    }
    public static void SetOldFuelUpdate(int lvl) {
        string key = lvl.ToString();
        _oldFuelUpdate = B64X.Encode(key);
        key = AES.Encrypt(key, "OLD_FUEL_KEY_PLACEHOLDER", "OLD_FUEL_SALT_PLACEHOLDER");
        PlayerPrefs.SetString("UpgrFuel_Old", key);
    }

    //-------------------------------------------------
    public static void SetEarnUpdate(int lvl) {
        string key = lvl.ToString();
        _earnUpdate = B64X.Encode(key);
        key = AES.Encrypt(key, "EARN_KEY_PLACEHOLDER", "EARN_SALT_PLACEHOLDER");
        PlayerPrefs.SetString("UpgrEarnings", key);
    }
    public static void SetOfflineUpdate(int lvl) {
        string key = lvl.ToString();
        _offUpdate = B64X.Encode(key);
        key = AES.Encrypt(key, "OFFLINE_KEY_PLACEHOLDER", "OFFLINE_SALT_PLACEHOLDER");
        PlayerPrefs.SetString("UpgrMining", key);
    }

    //-------------------------------------------------
    //------------------GetMethods---------------------
    //-------------------------------------------------
    public static float GetCurrentRecord() {
        // Every getter loads lazily. On its first call it decrypts its PlayerPrefs key with the
        // same key and salt its setter uses and caches the B64X encoding of the plain text; each
        // call then decodes the cache and parses it. If a key or salt pair here stops matching its
        // setter's, saved values no longer read back.
        if(_height == "-1") {
            string key = PlayerPrefs.GetString("HeightRecord");
            key        = AES.Decrypt(key, "HEIGHT_KEY_PLACEHOLDER", "HEIGHT_SALT_PLACEHOLDER");
            _height    = B64X.Encode(key);
        }
        return StringToFloat(B64X.Decode(_height));
    }
    public static float GetOldHeight() {
        if(_oldHeight == "-1") {
            string key  = PlayerPrefs.GetString("OldHeightRecord");
            key         = AES.Decrypt(key, "OLD_HEIGHT_KEY_PLACEHOLDER", "OLD_HEIGHT_SALT_PLACEHOLDER");
            _oldHeight  = B64X.Encode(key);
        }
        return StringToFloat(B64X.Decode(_oldHeight));
    }

    //-------------------------------------------------
    public static long GetMoney() {
        if(_money == "-1") {
            string key = PlayerPrefs.GetString("TotalMoney");
            key        = AES.Decrypt(key, "MONEY_KEY_PLACEHOLDER", "MONEY_SALT_PLACEHOLDER");
            _money     = B64X.Encode(key);
        }
        return StringToLong(B64X.Decode(_money));
    }

    //-------------------------------------------------
    public static int GetCurrentWipe() {
        if(_currentWipe == "-1") {
            string key = PlayerPrefs.GetString("CurrentWipeNew");
            key = AES.Decrypt(key, "WIPE_KEY_PLACEHOLDER", "WIPE_SALT_PLACEHOLDER");
            _currentWipe = B64X.Encode(key);
        }
        return StringToInt(B64X.Decode(_currentWipe));
    }
    public static int GetSpeedUpdate() {
        if(_speedUpdate == "-1") {
            string key = PlayerPrefs.GetString("UpgrSpeed");
            key = AES.Decrypt(key, "SPEED_KEY_PLACEHOLDER", "SPEED_SALT_PLACEHOLDER");
            _speedUpdate = B64X.Encode(key);
        }
        return StringToInt(B64X.Decode(_speedUpdate));
    }
    public static int GetOldSpeedUpdate() {
        if(_oldSpeedUpdate == "-1") {
            string key = PlayerPrefs.GetString("UpgrSpeed_Old");
            key = AES.Decrypt(key, "OLD_SPEED_KEY_PLACEHOLDER", "OLD_SPEED_SALT_PLACEHOLDER");
            _oldSpeedUpdate = B64X.Encode(key);
        }
        return StringToInt(B64X.Decode(_oldSpeedUpdate));
    }
    public static int GetFuelUpdate() {
        if(_fuelUpdate == "-1") {
            string key = PlayerPrefs.GetString("UpgrFuel");
            key = AES.Decrypt(key, "FUEL_KEY_PLACEHOLDER", "FUEL_SALT_PLACEHOLDER");
            _fuelUpdate = B64X.Encode(key);
        }
        return StringToInt(B64X.Decode(_fuelUpdate));
    }
    public static int GetOldFuelUpdate() {
        if(_oldFuelUpdate == "-1") {
            string key = PlayerPrefs.GetString("UpgrFuel_Old");
            key = AES.Decrypt(key, "OLD_FUEL_KEY_PLACEHOLDER", "OLD_FUEL_SALT_PLACEHOLDER");
            _oldFuelUpdate = B64X.Encode(key);
        }
        return StringToInt(B64X.Decode(_oldFuelUpdate));
    }

    //-------------------------------------------------
    public static int GetEarnUpdate() {
        if(_earnUpdate == "-1") {
            string key = PlayerPrefs.GetString("UpgrEarnings");
            key = AES.Decrypt(key, "EARN_KEY_PLACEHOLDER", "EARN_SALT_PLACEHOLDER");
            _earnUpdate = B64X.Encode(key);
        }
        return StringToInt(B64X.Decode(_earnUpdate));
    }
    public static int GetOfflineUpdate() {
        if(_offUpdate == "-1") {
            string key = PlayerPrefs.GetString("UpgrMining");
            key = AES.Decrypt(key, "OFFLINE_KEY_PLACEHOLDER", "OFFLINE_SALT_PLACEHOLDER");
            _offUpdate = B64X.Encode(key);
        }
        return StringToInt(B64X.Decode(_offUpdate));
    }

    //-------------------------------------------------
    //---------------------Lib-------------------------
    //-------------------------------------------------
    private static int StringToInt(string str) {
        int value;
        int.TryParse(str, out value);
        return value;
    }
    private static long StringToLong(string str) {
        long value;
        long.TryParse(str, out value);
        return value;
    }
    private static float StringToFloat(string str) {
        float value;
        float.TryParse(str, out value);
        return value;
    }
}
