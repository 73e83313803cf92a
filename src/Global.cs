/*
 * Holds game-wide state as static members of two kinds. Plain fields live only in memory for the
 * current run. Properties and methods read and write Unity PlayerPrefs under fixed string keys, so
 * those values survive a restart. Weapon purchases are recorded by index through BUY_WEAPON and
 * queried through IS_WEAPON_BOUGHT; each dispatches to per-weapon methods that share one key per
 * weapon. A key that was never set reads back as zero, and each boolean helper maps that zero to
 * its own default. No method here calls PlayerPrefs.Save, so flushing to disk is left to Unity.
 */
using UnityEngine;

public static class Global {
  /// <summary>
  /// These in-memory flags return to their initializers each time the program starts. Only
  /// isPlaying and IS_NOT_PAUSED begin as true; the other bools begin false.
  /// </summary>
  public static bool isPlaying = true;
  public static bool isTerCol;
  public static bool ArrTerCol;
  public static bool isEnemyCol;
  public static bool isDead;

  public static float KillTime = 0;

  public static bool IS_NOT_PAUSED = true;

  public static int CUR_LEVEL  = 1;

  /// <summary>
  /// No array is allocated here, so indexing it before other code assigns one throws
  /// NullReferenceException.
  /// </summary>
  public static string[] ARROW_TRIGGER;

  public static  float METRES;
    /// <summary>
    /// Starts at 0 and in this class is only filled by LoadCurrentWeaponchik.
    /// </summary>
    public static int CURRENT_WEAPON;
    public static int grenades = 0;
    public static int Grenades = 0;
    public static int Health;
    public static int killedMonsters = 0;
    public static int addAmo = 100;

    /// <summary>
    /// Properties of this shape hit PlayerPrefs on every get and set with no caching in between, so
    /// two reads can differ if something writes the key in between; an unset key reads as 0.
    /// </summary>
    public static int GOLD_PURCHAISING {
    get {
        return PlayerPrefs.GetInt("GOLD_PURCHAISING");
    }
    set {
        PlayerPrefs.SetInt("GOLD_PURCHAISING", value);
    }

    }

    /// <summary>
    /// Shares the GOLD key with SET_GOLD, ADD_GOLD and GET_GOLD, so writes through either path are
    /// seen by the other.
    /// </summary>
    public static int GOLD {
    get {
        return PlayerPrefs.GetInt("GOLD");
    }
    set {
        PlayerPrefs.SetInt("GOLD", value);
    }

    }

    /// <summary>
    /// Equipment slots are plain ints under their own keys, so each starts at 0 on a fresh install
    /// until something sets it.
    /// </summary>
    public static int Suit {
        get { return PlayerPrefs.GetInt("Suit"); }
        set { PlayerPrefs.SetInt("Suit", value); }
    }
    public static int Mask {
        get { return PlayerPrefs.GetInt("Mask"); }
        set { PlayerPrefs.SetInt("Mask", value); }
    }
    public static int Fins {
        get { return PlayerPrefs.GetInt("Fins"); }
        set { PlayerPrefs.SetInt("Fins", value); }
    }
    public static int Equipment {
        get { return PlayerPrefs.GetInt("Equipment"); }
        set { PlayerPrefs.SetInt("Equipment", value); }
    }

    public static int PGun {
        get { return PlayerPrefs.GetInt("PGun"); }
        set { PlayerPrefs.SetInt("PGun", value); }
    }
    public static int AGun {
        get { return PlayerPrefs.GetInt("AGun"); }
        set { PlayerPrefs.SetInt("AGun", value); }
    }

    public static int Ads {
    get {
        return PlayerPrefs.GetInt("Ads");
    }
    set {
        PlayerPrefs.SetInt("Ads", value);
    }

}
    public static int DeathCnt {
    get {
        return PlayerPrefs.GetInt("DeathCnt");
    }
    set {
        PlayerPrefs.SetInt("DeathCnt", value);
    }

    }
    /// <summary>
    /// In-memory copies of two perk slots; LoadPerks and SavePerks move them to and from the keys
    /// PERKULYA1 and PERKULYA2.
    /// </summary>
    public static int PERKNUM1 = 0;
    public static int PERKNUM2 = 0;


 /// <summary>
 /// Stored as a float, so a missing key reads as 0f.
 /// </summary>
 public static float FPS {
    get {
        return PlayerPrefs.GetFloat("FPS");
    }
    set {
        PlayerPrefs.SetFloat("FPS", value);
    }

    }

    /// <summary>
    /// Each licN property uses the key numbered one lower: lic2 reads and writes lic1, lic3 uses
    /// lic2, and lic4 uses lic3.
    /// </summary>
    public static int lic2 {
    get {
        return PlayerPrefs.GetInt("lic1");
    }
    set {
        PlayerPrefs.SetInt("lic1", value);
    }

    }

    public static int lic3 {
    get {
        return PlayerPrefs.GetInt("lic2");
    }
    set {
        PlayerPrefs.SetInt("lic2", value);
    }

    }

    public static int lic4 {
    get {
        return PlayerPrefs.GetInt("lic3");
    }
    set {
        PlayerPrefs.SetInt("lic3", value);
    }

    }

    public static int Graphics {
    get {
        return PlayerPrefs.GetInt("Graphics");
    }
    set {
        PlayerPrefs.SetInt("Graphics", value);
    }

    }

    public static float WaterLevel {
    get {
        return PlayerPrefs.GetFloat("WaterLevel");
    }
    set {
        PlayerPrefs.SetFloat("WaterLevel", value);
    }

    }

    public static float TimeWater {
    get {
        return PlayerPrefs.GetFloat("TimeWater");
    }
    set {
        PlayerPrefs.SetFloat("TimeWater", value);
    }

    }
    public static string KilledEnemy {
    get {
        return PlayerPrefs.GetString("KilledEnemy");
    }
    set {
        PlayerPrefs.SetString("KilledEnemy", value);
    }

    }
    public static float KilledEnemyCost {
    get {
        return PlayerPrefs.GetFloat("KilledEnemyCost");
    }
    set {
        PlayerPrefs.SetFloat("KilledEnemyCost", value);
    }

    }

    public static int NeedHelp {
    get {
        return PlayerPrefs.GetInt("NeedHelp");
    }
    set {
        PlayerPrefs.SetInt("NeedHelp", value);
    }

}   
        public static int AllowLevel {
    get {
        return PlayerPrefs.GetInt("AllowLevel");
    }
    set {
        PlayerPrefs.SetInt("AllowLevel", value);
    }

}    


/// <summary>
/// Shares the MONEY key with SET_MONEY, ADD_MONEY and GET_MONEY, so the property and the methods
/// are interchangeable.
/// </summary>
public static int MONEY {
    get {
        return PlayerPrefs.GetInt("MONEY");
    }

    set {
        PlayerPrefs.SetInt("MONEY", value);
    }
}
    public static int LANGUAGE {
    get {
        return PlayerPrefs.GetInt("LANGUAGE");
    }
    set {
        PlayerPrefs.SetInt("LANGUAGE", value);
    }
}
    public static int SND {
    get {
        return PlayerPrefs.GetInt("SND");
    }
    set {
        PlayerPrefs.SetInt("SND", value);
    }
}
    public static int SFX {
    get {
        return PlayerPrefs.GetInt("SFX");
    }
    set {
        PlayerPrefs.SetInt("SFX", value);
    }
}
    public static int Vibration {
    get {
        return PlayerPrefs.GetInt("Vibration");
    }
    set {
        PlayerPrefs.SetInt("Vibration", value);
    }
}
    public static int GunSpeed {
        get { return PlayerPrefs.GetInt("GunSpeed"); }
        set { PlayerPrefs.SetInt("GunSpeed", value); }
    }
    public static int FishCnt {
        get { return PlayerPrefs.GetInt("FishCnt"); }
        set { PlayerPrefs.SetInt("FishCnt", value); }
    }
        public static int blood {
        get { return PlayerPrefs.GetInt("blood"); }
        set { PlayerPrefs.SetInt("blood", value); }
    }

    public static int GameType {
       get {
        return PlayerPrefs.GetInt("GameType");
    }
    set {
        PlayerPrefs.SetInt("GameType", value);
    }
}


    /// <summary>
    /// Writes only the pref and leaves CURRENT_WEAPON as it was. Code that needs the field to match
    /// must call LoadCurrentWeaponchik afterwards or set the field itself.
    /// </summary>
    public static void SaveCurrentWeaponchik(int NUMBEROCHEK) {
        PlayerPrefs.SetInt("CURRENTWEAPON", NUMBEROCHEK);
    }

    /// <summary>
    /// Copies the saved index into CURRENT_WEAPON; if nothing was saved, the field becomes 0.
    /// </summary>
    public static void LoadCurrentWeaponchik() {
        CURRENT_WEAPON = PlayerPrefs.GetInt("CURRENTWEAPON");
    }

    /// <summary>
    /// The stored value is inverted: 1 means off, and anything else means on, including the 0 a
    /// missing key reads as. A fresh install therefore reports sound on.
    /// </summary>
    public static bool IS_SOUND_ON() {
        if (PlayerPrefs.GetInt("SOUND_ON") == 1) {
            return false;

        } else {
            return true;
        }
    }

    /// <summary>
    /// Writes 0 for true and 1 for false to match the inverted reading. For example,
    /// SET_SOUND(false) stores 1, after which IS_SOUND_ON() returns false.
    /// </summary>
    public static void SET_SOUND(bool Value) {
        if (Value) {
            PlayerPrefs.SetInt("SOUND_ON", 0);
        } else {
            PlayerPrefs.SetInt("SOUND_ON", 1);
        }

    }

    /// <summary>
    /// Uses the same inverted scheme as sound, on its own key MUSIC_ON, so music also defaults to
    /// on.
    /// </summary>
    public static bool IS_MUSIC_ON() {
        if (PlayerPrefs.GetInt("MUSIC_ON") == 1) {
            return false;

        } else {
            return true;
        }
    }

    public static void SET_MUSIC(bool Value) {
        if (Value) {
            PlayerPrefs.SetInt("MUSIC_ON", 0);
        } else {
            PlayerPrefs.SetInt("MUSIC_ON", 1);
        }

    }

    /// <summary>
    /// Unlike sound and music, 1 means on here. A missing key reads as 0, so this setting defaults
    /// to off.
    /// </summary>
    public static bool IS_ACCELER_ON() {
        if (PlayerPrefs.GetInt("ACCELER_ON") == 1) {
            return true;

        } else {
            return false;
        }
    }

    public static void SET_ACCELER(bool Value) {
        if (Value) {
            PlayerPrefs.SetInt("ACCELER_ON", 1);
        } else {
            PlayerPrefs.SetInt("ACCELER_ON", 0);
        }

    }

    public static void SET_MONEY(int VALUE) {
        PlayerPrefs.SetInt("MONEY", VALUE);
    }

    /// <summary>
    /// Read-modify-write on MONEY with no lower bound: a negative VALUE subtracts, so a stored 50
    /// followed by ADD_MONEY(-80) leaves -30.
    /// </summary>
    public static void ADD_MONEY(int VALUE) {
        PlayerPrefs.SetInt("MONEY", VALUE + PlayerPrefs.GetInt("MONEY"));
    }

    public static int GET_MONEY() {
        return PlayerPrefs.GetInt("MONEY");
    }

    public static void SET_GOLD(int VALUE) {
        PlayerPrefs.SetInt("GOLD", VALUE);
    }

    /// <summary>
    /// Same read-modify-write as ADD_MONEY, on the GOLD key, with no bounds check.
    /// </summary>
    public static void ADD_GOLD(int VALUE) {
        PlayerPrefs.SetInt("GOLD", VALUE + PlayerPrefs.GetInt("GOLD"));
    }

    public static int GET_GOLD() {
        return PlayerPrefs.GetInt("GOLD");
    }


    /// <summary>
    /// Overwrites both in-memory perk slots from PlayerPrefs. A slot that was never saved loads as
    /// 0 and replaces whatever was in memory.
    /// </summary>
    public static void LoadPerks() {
        PERKNUM1 = PlayerPrefs.GetInt("PERKULYA1");
        PERKNUM2 = PlayerPrefs.GetInt("PERKULYA2");
    }
    /// <summary>
    /// Persists the current in-memory slots; changes made to PERKNUM1 or PERKNUM2 are lost on
    /// restart unless this runs.
    /// </summary>
    public static void SavePerks() {
        PlayerPrefs.SetInt("PERKULYA1", PERKNUM1);
        PlayerPrefs.SetInt("PERKULYA2", PERKNUM2);
    }
    /// <summary>
    /// Each BUY_ method sets its weapon's key to 1. The matching IS_..._BOUGHT check treats any
    /// non-zero value as owned.
    /// </summary>
    public static void BUY_BERETTA() {
        PlayerPrefs.SetInt("BERETTA", 1);
    }

    public static void BUY_GLOCK() {
        PlayerPrefs.SetInt("GLOCK", 1);
    }

    public static void BUY_COLT() {
        PlayerPrefs.SetInt("COLT", 1);
    }

    public static void BUY_HKUMP() {
        PlayerPrefs.SetInt("HKUMP", 1);
    }

    public static void BUY_UZI() {
        PlayerPrefs.SetInt("UZI", 1);
    }

    public static void BUY_MP5() {
        PlayerPrefs.SetInt("MP5", 1);
    }

    public static void BUY_VINTOREZ() {
        PlayerPrefs.SetInt("VINTOREZ", 1);
    }

    public static void BUY_FNP90() {
        PlayerPrefs.SetInt("FNP90", 1);
    }

    public static void BUY_AK74() {
        PlayerPrefs.SetInt("AK74", 1);
    }

    public static void BUY_AK47() {
        PlayerPrefs.SetInt("AK47", 1);
    }

    public static void BUY_SAWEDOFFSHOTGUN() {
        PlayerPrefs.SetInt("SAWEDOFFSHOTGUN", 1);
    }

    public static void BUY_CMSHOTGUN() {
        PlayerPrefs.SetInt("CMSHOTGUN", 1);
    }

    public static void BUY_M16() {
        PlayerPrefs.SetInt("M16", 1);
    }

    public static void BUY_ROCKET() {
        PlayerPrefs.SetInt("ROCKET", 1);
    }

    public static void BUY_QBZ() {
        PlayerPrefs.SetInt("QBZ", 1);
    }

    public static void BUY_REALRIFLE() {
        PlayerPrefs.SetInt("REALRIFLE", 1);
    }

    public static void BUY_IONRIFLE() {
        PlayerPrefs.SetInt("IONRIFLE", 1);
    }

    /// <summary>
    /// Writes the key PLASMAGUN, the same key IS_PLASMAGUN_BOUGHT reads, so the two stay paired.
    /// </summary>
    public static void BUY_PLASMSGUN() {
        PlayerPrefs.SetInt("PLASMAGUN", 1);
    }
    public static void BUY_GAUSGUN() {
        PlayerPrefs.SetInt("GAUSGUN", 1);
    }
    /// <summary>
    /// Maps indexes 0 to 18 to the BUY_ methods in the order they are declared; an index outside
    /// that range matches no branch and writes nothing. For example, BUY_WEAPON(13) calls
    /// BUY_ROCKET, which sets ROCKET to 1.
    /// </summary>
    public static void BUY_WEAPON(int NUMBER) {
        if (NUMBER == 0) {
            BUY_BERETTA();
        }
        if (NUMBER == 1) {
            BUY_GLOCK();
        }
        if (NUMBER == 2) {
            BUY_COLT();
        }
        if (NUMBER == 3) {
            BUY_HKUMP();
        }
        if (NUMBER == 4) {
            BUY_UZI();
        }
        if (NUMBER == 5) {
            BUY_MP5();
        }
        if (NUMBER == 6) {
            BUY_VINTOREZ();
        }
        if (NUMBER == 7) {
            BUY_FNP90();
        }
        if (NUMBER == 8) {
            BUY_AK74();
        }
        if (NUMBER == 9) {
            BUY_AK47();
        }
        if (NUMBER == 10) {
            BUY_SAWEDOFFSHOTGUN();
        }
        if (NUMBER == 11) {
            BUY_CMSHOTGUN();
        }
        if (NUMBER == 12) {
            BUY_M16();
        }
        if (NUMBER == 13) {
            BUY_ROCKET();
        }
        if (NUMBER == 14) {
            BUY_QBZ();
        }
        if (NUMBER == 15) {
            BUY_REALRIFLE();
        }
        if (NUMBER == 16) {
            BUY_IONRIFLE();
        }
        if (NUMBER == 17) {
            BUY_PLASMSGUN();
        }
        if (NUMBER == 18) {
            BUY_GAUSGUN();
        }

    }

    /// <summary>
    /// Returns true without reading any key, so index 0 always counts as owned whatever BUY_BERETTA
    /// has written to BERETTA.
    /// </summary>
    public static bool IS_BERETTA_BOUGHT() {
        return true;
    }

    /// <summary>
    /// Any stored value other than 0 counts as bought, not only the 1 that BUY_GLOCK writes.
    /// </summary>
    public static bool IS_GLOCK_BOUGHT() {
        if (PlayerPrefs.GetInt("GLOCK") == 0) {
            return false;
        }
        return true;
    }

    public static bool IS_COLT_BOUGHT() {
        if (PlayerPrefs.GetInt("COLT") == 0) {
            return false;
        }
        return true;
    }

    public static bool IS_HKUMP_BOUGHT() {
        if (PlayerPrefs.GetInt("HKUMP") == 0) {
            return false;
        }
        return true;
    }

    public static bool IS_UZI_BOUGHT() {
        if (PlayerPrefs.GetInt("UZI") == 0) {
            return false;
        }
        return true;
    }

    public static bool IS_MP5_BOUGHT() {
        if (PlayerPrefs.GetInt("MP5") == 0) {
            return false;
        }
        return true;
    }

    public static bool IS_VINTOREZ_BOUGHT() {
        if (PlayerPrefs.GetInt("VINTOREZ") == 0) {
            return false;
        }
        return true;
    }

    public static bool IS_FNP90_BOUGHT() {
        if (PlayerPrefs.GetInt("FNP90") == 0) {
            return false;
        }
        return true;
    }

    public static bool IS_AK74_BOUGHT() {
        if (PlayerPrefs.GetInt("AK74") == 0) {
            return false;
        }
        return true;
    }

    public static bool IS_AK47_BOUGHT() {
        if (PlayerPrefs.GetInt("AK47") == 0) {
            return false;
        }
        return true;
    }

    public static bool IS_SAWEDOFFSHOTGUN_BOUGHT() {
        if (PlayerPrefs.GetInt("SAWEDOFFSHOTGUN") == 0) {
            return false;
        }
        return true;
    }

    public static bool IS_CMSHOTGUN_BOUGHT() {
        if (PlayerPrefs.GetInt("CMSHOTGUN") == 0) {
            return false;
        }
        return true;
    }

    public static bool IS_M16_BOUGHT() {
        if (PlayerPrefs.GetInt("M16") == 0) {
            return false;
        }
        return true;
    }

    public static bool IS_ROCKET_BOUGHT() {
        if (PlayerPrefs.GetInt("ROCKET") == 0) {
            return false;
        }
        return true;
    }

    public static bool IS_QBZ_BOUGHT() {
        if (PlayerPrefs.GetInt("QBZ") == 0) {
            return false;
        }
        return true;
    }

    public static bool IS_REALRIFLE_BOUGHT() {
        if (PlayerPrefs.GetInt("REALRIFLE") == 0) {
            return false;
        }
        return true;
    }

    public static bool IS_IONRIFLE_BOUGHT() {
        if (PlayerPrefs.GetInt("IONRIFLE") == 0) {
            return false;
        }
        return true;
    }

    public static bool IS_PLASMAGUN_BOUGHT() {
        if (PlayerPrefs.GetInt("PLASMAGUN") == 0) {
            return false;
        }
        return true;
    }

    public static bool IS_GAUSGUN_BOUGHT() {
        if (PlayerPrefs.GetInt("GAUSGUN") == 0) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Uses the same index order as BUY_WEAPON and stops at the first matching branch. For example,
    /// IS_WEAPON_BOUGHT(5) is true only when MP5 holds a non-zero value, IS_WEAPON_BOUGHT(0) is
    /// always true, and any index below 0 or above 18 falls through to false.
    /// </summary>
    public static bool IS_WEAPON_BOUGHT(int NUMBER) {
        if (NUMBER == 0 && IS_BERETTA_BOUGHT()) {
            return true;
        }
        if (NUMBER == 1 && IS_GLOCK_BOUGHT()) {
            return true;
        }
        if (NUMBER == 2 && IS_COLT_BOUGHT()) {
            return true;
        }
        if (NUMBER == 3 && IS_HKUMP_BOUGHT()) {
            return true;
        }
        if (NUMBER == 4 && IS_UZI_BOUGHT()) {
            return true;
        }
        if (NUMBER == 5 && IS_MP5_BOUGHT()) {
            return true;
        }
        if (NUMBER == 6 && IS_VINTOREZ_BOUGHT()) {
            return true;
        }
        if (NUMBER == 7 && IS_FNP90_BOUGHT()) {
            return true;
        }
        if (NUMBER == 8 && IS_AK74_BOUGHT()) {
            return true;
        }
        if (NUMBER == 9 && IS_AK47_BOUGHT()) {
            return true;
        }
        if (NUMBER == 10 && IS_SAWEDOFFSHOTGUN_BOUGHT()) {
            return true;
        }
        if (NUMBER == 11 && IS_CMSHOTGUN_BOUGHT()) {
            return true;
        }
        if (NUMBER == 12 && IS_M16_BOUGHT()) {
            return true;
        }
        if (NUMBER == 13 && IS_ROCKET_BOUGHT()) {
            return true;
        }
        if (NUMBER == 14 && IS_QBZ_BOUGHT()) {
            return true;
        }
        if (NUMBER == 15 && IS_REALRIFLE_BOUGHT()) {
            return true;
        }
        if (NUMBER == 16 && IS_IONRIFLE_BOUGHT()) {
            return true;
        }
        if (NUMBER == 17 && IS_PLASMAGUN_BOUGHT()) {
            return true;
        }
        if (NUMBER == 18 && IS_GAUSGUN_BOUGHT()) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// LASTKILL and LASTRAN each hold a single value that their SET_ method overwrites. TOTALKILL
    /// and TOTALRAN instead accumulate through ADD_.
    /// </summary>
    public static int GET_LAST_KILL() {
        return PlayerPrefs.GetInt("LASTKILL");
    }

    public static void SET_LAST_KILL(int VALUE) {
        PlayerPrefs.SetInt("LASTKILL", VALUE);
    }

    public static int GET_LAST_RAN() {
        return PlayerPrefs.GetInt("LASTRAN");
    }

    public static void SET_LAST_RAN(int VALUE) {
        PlayerPrefs.SetInt("LASTRAN", VALUE);
    }

    public static int GET_TOTAL_KILL() {
        return PlayerPrefs.GetInt("TOTALKILL");
    }

    /// <summary>
    /// Adds VALUE to the stored total, so calling it twice with the same run's count counts that
    /// run twice.
    /// </summary>
    public static void ADD_TOTAL_KILL(int VALUE) {
        PlayerPrefs.SetInt("TOTALKILL", VALUE + PlayerPrefs.GetInt("TOTALKILL"));
    }

    public static int GET_TOTAL_RAN() {
        return PlayerPrefs.GetInt("TOTALRAN");
    }

    /// <summary>
    /// Same accumulation as ADD_TOTAL_KILL, on the TOTALRAN key; a negative VALUE lowers the total.
    /// </summary>
    public static void ADD_TOTAL_RAN(int VALUE) {
        PlayerPrefs.SetInt("TOTALRAN", VALUE + PlayerPrefs.GetInt("TOTALRAN"));
    }

    /// <summary>
    /// Builds the key from the number, so Value 3 reads PERK3. Only exactly 1 counts as opened, so
    /// a stored 2 reads as closed, unlike the weapon checks, which accept any non-zero value.
    /// </summary>
    public static bool IS_PERK_OPENED(int Value) {
        if (PlayerPrefs.GetInt("PERK" + Value.ToString()) == 1) {
            return true;

        } else {
            return false;
        }
    }

    /// <summary>
    /// Marks the perk by writing 1, the one value IS_PERK_OPENED accepts; nothing in this class
    /// sets it back.
    /// </summary>
    public static void PERK_OPEN(int Value) {
        PlayerPrefs.SetInt("PERK" + Value.ToString(), 1);

    }
}
