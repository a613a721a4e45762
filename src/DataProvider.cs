/*
 * Builds the game's fixed tuning tables from literals: player cars, main and secondary weapons,
 * armour, four groups of enemy cars, five power-up upgrade ladders, two sets of timed lane spawn
 * patterns, and two lists of 2D offsets. The class has no fields, so no state is shared and the
 * getters can be called in any order. Every call builds a brand-new collection with new model
 * objects, so a caller that edits what it gets back changes only its own copy. Most tables hold
 * fifteen rows and a row's position is its identity. The car, weapon, armour and power-up tables
 * come back as untyped ArrayList, so readers must cast each element to its model type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A static factory with no fields. Each method is a self-contained literal table, and each call
/// allocates every entry again, so a caller that calls a getter repeatedly, for example once per
/// frame, pays that allocation each time.
/// </summary>
public static class DataProvider
{
    /// <summary>
    /// Fifteen player cars. Entries are looked up by position, so inserting or reordering
    /// a car would shift every later index, including the matching rows in the weapon, armour and
    /// icon-offset lists. The fifth argument grows by a widening step: 1, 3, 8, 18, 32, 50, with
    /// the gaps 2, 5, 10, 14, 18 and so on.
    /// </summary>
    public static ArrayList GetHeroCarsList()
    {
        // Apart from the growing fifth argument, the third and fourth arguments are 25 and 500 on
        // every car and the last is always 0. The sixth rises by 5 and the seventh by 10, so car n
        // has 5 × (n + 1) and 10 × n. For example, Python at index 3 carries 20 and 30.
        return new ArrayList { 
            new CarModel("Player_Car_0", "Nebula", 25, 500, 1, 5, 0,0),
            new CarModel("Player_Car_1", "Barracuda", 25, 500, 3, 10, 10, 0),
            new CarModel("Player_Car_2", "Sawbones", 25, 500, 8, 15, 20, 0),
            new CarModel("Player_Car_3", "Python", 25, 500, 18, 20, 30, 0),
            new CarModel("Player_Car_4", "Hurricane", 25, 500, 32, 25, 40, 0),
            new CarModel("Player_Car_5", "Pharoah", 25, 500, 50, 30, 50, 0),
            new CarModel("Player_Car_6", "Poseidon", 25, 500, 72, 35, 60, 0),
            new CarModel("Player_Car_7", "Venom", 25, 500, 98, 40, 70, 0),
            new CarModel("Player_Car_8", "Apollo", 25, 500, 128, 45, 80, 0),
            new CarModel("Player_Car_9", "Doomsday", 25, 500, 162, 50, 90, 0),
            new CarModel("Player_Car_10", "Mystique", 25, 500, 200, 55, 100, 0),
            new CarModel("Player_Car_11", "Lottie", 25, 500, 242, 60, 110, 0),
            new CarModel("Player_Car_12", "Abyss", 25, 500, 288, 65, 120, 0),
            new CarModel("Player_Car_13", "Road Fury", 25, 500, 338, 70, 130, 0),
            new CarModel("Player_Car_14", "Mercurial", 25, 500, 394, 75, 140, 0),
        };
    }

    /// <summary>
    /// Fifteen main weapons. The second argument cycles Bolt_0 to Bolt_4, and the fourth argument
    /// marks groups of five, so index n uses Bolt_(n mod 5) and group n / 5 + 1 with integer
    /// division. For example, weapon 7 gets Bolt_2 and group 2.
    /// </summary>
    public static ArrayList GetHeroWeaponsList()
    {
        // Each array has fifteen values: the first six rise and the last nine repeat the sixth, so
        // weapon 0 reads 120 to 2510 and then 2510 nine more times. Across rows, the first value
        // grows by roughly 1.5 times (120, 180, 270, 400, 590, 880). Rows 13 and 14 carry equal
        // arrays, so editing one leaves the other unchanged.
        return new ArrayList { 
            new WeaponModel("Player_Weapon_0", "Bolt_0", 10, 1, new int[]{120,390,770,1260,1840,2510,2510,2510,2510,2510,2510,2510,2510,2510,2510}),
            new WeaponModel("Player_Weapon_1", "Bolt_1", 10, 1, new int[]{180,580,1150,1880,2750,3740,3740,3740,3740,3740,3740,3740,3740,3740,3740}),
            new WeaponModel("Player_Weapon_2", "Bolt_2", 10, 1, new int[]{270,860,1720,2800,4100,5590,5590,5590,5590,5590,5590,5590,5590,5590,5590}),
            new WeaponModel("Player_Weapon_3", "Bolt_3", 10, 1, new int[]{400,1290,2560,4180,6110,8330,8330,8330,8330,8330,8330,8330,8330,8330,8330}),
            new WeaponModel("Player_Weapon_4", "Bolt_4", 10, 1, new int[]{590,1920,3830,6240,9120,12430,12430,12430,12430,12430,12430,12430,12430,12430,12430}),
            new WeaponModel("Player_Weapon_5", "Bolt_0", 10, 2, new int[]{880,2870,5710,9310,13600,18550,18550,18550,18550,18550,18550,18550,18550,18550,18550}),
            new WeaponModel("Player_Weapon_6", "Bolt_1", 10, 2, new int[]{1320,4270,8520,13890,20290,27670,27670,27670,27670,27670,27670,27670,27670,27670,27670}),
            new WeaponModel("Player_Weapon_7", "Bolt_2", 10, 2, new int[]{1960,6380,12700,20720,30270,41280,41280,41280,41280,41280,41280,41280,41280,41280,41280}),
            new WeaponModel("Player_Weapon_8", "Bolt_3", 10, 2, new int[]{2930,9510,18950,30910,45160,61580,61580,61580,61580,61580,61580,61580,61580,61580,61580}),
            new WeaponModel("Player_Weapon_9", "Bolt_4", 10, 2, new int[]{4370,14190, 28270,46110,67380,91860,91860,91860,91860,91860,91860,91860,91860,91860,91860}),
            new WeaponModel("Player_Weapon_10", "Bolt_0", 10, 3, new int[]{6520,21170,42180,68780,100520,137040,137040,137040,137040,137040,137040,137040,137040,137040,137040}),
            new WeaponModel("Player_Weapon_11", "Bolt_1", 10, 3, new int[]{9720,31580,62920,102610,149950,204440,204440,204440,204440,204440,204440,204440,204440,204440,204440}),
            new WeaponModel("Player_Weapon_12", "Bolt_2", 10, 3, new int[]{14500,47120,93870,153080,223700,304980,304980,304980,304980,304980,304980,304980,304980,304980,304980}),
            new WeaponModel("Player_Weapon_13", "Bolt_3", 10, 3, new int[]{21630,70290,140040,228370,333720,454980,454980,454980,454980,454980,454980,454980,454980,454980,454980}),
            new WeaponModel("Player_Weapon_14", "Bolt_4", 10, 3, new int[]{21630,70290,140040,228370,333720,454980,454980,454980,454980,454980,454980,454980,454980,454980,454980}),
        };
    }

    /// <summary>
    /// Fifteen armour rows. The first argument rises by 0.1 per row, so row n holds 1 + 0.1 × n.
    /// For example, row 5 is 1.5.
    /// </summary>
    public static ArrayList GetHeroArmorsList()
    {
        // A bare 1 is an int literal and the f-suffixed values are float literals; both convert
        // implicitly to a float parameter. Writing 1.1 without the f would make it a double
        // literal, which does not convert implicitly to float. Each array follows the weapon shape
        // of six rising values and then nine repeats of the sixth. Rows 13 and 14 have equal
        // arrays even though their first arguments differ (2.3 and 2.4).
        return new ArrayList { 
            new ArmorModel(1,new int[]{40,150,290,470,690,940,940,940,940,940,940,940,940,940,940}),
            new ArmorModel(1.1f,new int[]{70,220,430,700,1030,1400,1400,1400,1400,1400,1400,1400,1400,1400,1400}),
            new ArmorModel(1.2f,new int[]{100,320,640,1050,1540,2090,2090,2090,2090,2090,2090,2090,2090,2090,2090}),
            new ArmorModel(1.3f,new int[]{150,480,960,1570,2290,3120,3120,3120,3120,3120,3120,3120,3120,3120,3120}),
            new ArmorModel(1.4f,new int[]{220,720,1430,2340,3420,4660,4660,4660,4660,4660,4660,4660,4660,4660,4660}),
            new ArmorModel(1.5f,new int[]{330,1070,2140,3490,5100,6950,6950,6950,6950,6950,6950,6950,6950,6950,6950}),
            new ArmorModel(1.6f,new int[]{490,1600,3190,5210,7610,10380,10380,10380,10380,10380,10380,10380,10380,10380,10380}),
            new ArmorModel(1.7f,new int[]{740,2390,4760,7770,11350,15480,15480,15480,15480,15480,15480,15480,15480,15480,15480}),
            new ArmorModel(1.8f,new int[]{1100,3570,7110,11590,16940,23090,23090,23090,23090,23090,23090,23090,23090,23090,23090}),
            new ArmorModel(1.9f,new int[]{1640,5320,10600,17290,25270,34450,34450,34450,34450,34450,34450,34450,34450,34450,34450}),
            new ArmorModel(2.0f,new int[]{2440,7940,15820,25790,37690,51390,51390,51390,51390,51390,51390,51390,51390,51390,51390}),
            new ArmorModel(2.1f,new int[]{3650,11840,23600,38480,56230,76660,76660,76660,76660,76660,76660,76660,76660,76660,76660}),
            new ArmorModel(2.2f,new int[]{5440,17670,35200,57410,83890,114370,114370,114370,114370,114370,114370,114370,114370,114370,114370}),
            new ArmorModel(2.3f,new int[]{8110,26360,52510,85640,125150,170620,170620,170620,170620,170620,170620,170620,170620,170620,170620}),
            new ArmorModel(2.4f,new int[]{8110,26360,52510,85640,125150,170620,170620,170620,170620,170620,170620,170620,170620,170620,170620}),
        };
    }

    /// <summary>
    /// These mirror the main weapon list, using the same Bolt cycle and the same 1 to 3 grouping,
    /// but with 5 in place of 10 as the third argument. Entry n is named Player_Secondary_Weapon_n.
    /// </summary>
    public static ArrayList GetHeroSecondaryWeaponsList()
    {
        // Across rows, the first array value is roughly 60 percent of the matching main weapon's
        // first value, for example 70 against 120 and 110 against 180. Each array again has six
        // rising values followed by nine repeats. Rows 13 and 14 have equal arrays.
        return new ArrayList { 
            new WeaponModel("Player_Secondary_Weapon_0", "Bolt_0", 5, 1, new int[]{70,240,480,790,1150,1570,1570,1570,1570,1570,1570,1570,1570,1570,1570}),
            new WeaponModel("Player_Secondary_Weapon_1", "Bolt_1", 5, 1, new int[]{110,360,720,1170,1720,2340,2340,2340,2340,2340,2340,2340,2340,2340,2340}),
            new WeaponModel("Player_Secondary_Weapon_2", "Bolt_2", 5, 1, new int[]{170,540,1070,1750,2560,3490,3490,3490,3490,3490,3490,3490,3490,3490,3490}),
            new WeaponModel("Player_Secondary_Weapon_3", "Bolt_3", 5, 1, new int[]{250,800,1600,2610,3820,5210,5210,5210,5210,5210,5210,5210,5210,5210,5210}),
            new WeaponModel("Player_Secondary_Weapon_4", "Bolt_4", 5, 1, new int[]{370,1200,2390,3900,5700,7770,7770,7770,7770,7770,7770,7770,7770,7770,7770}),
            new WeaponModel("Player_Secondary_Weapon_5", "Bolt_0", 5, 2, new int[]{550,1790,3570,5820,8500,11590,11590,11590,11590,11590,11590,11590,11590,11590,11590}),
            new WeaponModel("Player_Secondary_Weapon_6", "Bolt_1", 5, 2, new int[]{820,2670,5320,8680,12680,17290,17290,17290,17290,17290,17290,17290,17290,17290,17290}),
            new WeaponModel("Player_Secondary_Weapon_7", "Bolt_2", 5, 2, new int[]{1230,3990,7940,12950,18920,25800,25800,25800,25800,25800,25800,25800,25800,25800,25800}),
            new WeaponModel("Player_Secondary_Weapon_8", "Bolt_3", 5, 2, new int[]{1830,5950,11850,19320,28230,38480,38480,38480,38480,38480,38480,38480,38480,38480,38480}),
            new WeaponModel("Player_Secondary_Weapon_9", "Bolt_4", 5, 2, new int[]{2730,8870,17670,28820,42110,57410,57410,57410,57410,57410,57410,57410,57410,57410,57410}),
            new WeaponModel("Player_Secondary_Weapon_10", "Bolt_0", 5, 3, new int[]{4070,13230,26360,42990,62820,85650,85650,85650,85650,85650,85650,85650,85650,85650,85650}),
            new WeaponModel("Player_Secondary_Weapon_11", "Bolt_1", 5, 3, new int[]{6080,19740,39330,64130,93720,127770,127770,127770,127770,127770,127770,127770,127770,127770,127770}),
            new WeaponModel("Player_Secondary_Weapon_12", "Bolt_2", 5, 3, new int[]{9060,29450,58670,95680,139810,190620,190620,190620,190620,190620,190620,190620,190620,190620,190620}),
            new WeaponModel("Player_Secondary_Weapon_13", "Bolt_3", 5, 3, new int[]{13520, 43930, 87520, 142730, 208580, 284370, 284370, 284370, 284370, 284370, 284370, 284370, 284370, 284370, 284370}),
            new WeaponModel("Player_Secondary_Weapon_14", "Bolt_4", 5, 3, new int[]{13520, 43930, 87520, 142730, 208580, 284370, 284370, 284370, 284370, 284370, 284370, 284370, 284370, 284370, 284370}),
        };
    }

    /// <summary>
    /// Fifteen boss cars. The id suffix equals the row position.
    /// </summary>
    public static ArrayList GetEnemyBossCarsList()
    {
        // The third to seventh arguments are the same on every boss (20, 20000, 12, 0, 0), so only
        // the last argument tells bosses apart. It rises from 300 at row 0 to 125500 at row 14,
        // and this last column is filled only in this list and left at 0 by the player cars.
        return new ArrayList { 
            new CarModel("Enemy_Boss_Car_0", "Red Skull", 20, 20000, 12, 0, 0, 300),
            new CarModel("Enemy_Boss_Car_1", "Etherial", 20, 20000, 12, 0, 0, 800),
            new CarModel("Enemy_Boss_Car_2", "Night Stalker", 20, 20000, 12, 0, 0, 1800),
            new CarModel("Enemy_Boss_Car_3", "Doctor Doom", 20, 20000, 12, 0, 0, 3200),
            new CarModel("Enemy_Boss_Car_4", "Tormentor", 20, 20000, 12, 0, 0, 5000),
            new CarModel("Enemy_Boss_Car_5", "Cyclops", 20, 20000, 12, 0, 0, 9800),
            new CarModel("Enemy_Boss_Car_6", "Magmus", 20, 20000, 12, 0, 0, 12800),
            new CarModel("Enemy_Boss_Car_7", "Succubus", 20, 20000, 12, 0, 0, 20000),
            new CarModel("Enemy_Boss_Car_8", "Glacius", 20, 20000, 12, 0, 0, 28800),
            new CarModel("Enemy_Boss_Car_9", "Lynch", 20, 20000, 12, 0, 0, 39400),
            new CarModel("Enemy_Boss_Car_10", "Dark Dante", 20, 20000, 12, 0, 0, 51500),
            new CarModel("Enemy_Boss_Car_11", "Abyssal Rider", 20, 20000, 12, 0, 0, 65700),
            new CarModel("Enemy_Boss_Car_12", "Colestah", 20, 20000, 12, 0, 0, 79600),
            new CarModel("Enemy_Boss_Car_13", "Kazuko Itsumi", 20, 20000, 12, 0, 0, 96200),
            new CarModel("Enemy_Boss_Car_14", "Azrael", 20, 20000, 12, 0, 0, 125500),
        };
    }

    /// <summary>
    /// Fifteen standard enemy rows whose ids repeat in threes. Row r uses the suffix r / 3 with
    /// integer division, so row 7 has Enemy_Standard_Car_2. An id therefore does not pick out a
    /// single row; only the position does.
    /// </summary>
    public static ArrayList GetEnemyStandardCarsList()
    {
        // Leading zeros such as 01 and 09 are plain decimal in C#, so the seventh argument reads
        // 1, 3, 5, 7, 9, 11 and then rises by one up to 20. It is the only numeric argument that
        // changes between rows. The first three names differ and every later row is named Grandy.
        return new ArrayList { 
            new CarModel("Enemy_Standard_Car_0", "Shandy", 10, 500, 0,0, 01,0),
            new CarModel("Enemy_Standard_Car_0", "Mandy", 10, 500, 0, 0, 03, 0),
            new CarModel("Enemy_Standard_Car_0", "Grandy", 10, 500, 0, 0, 05, 0),
            new CarModel("Enemy_Standard_Car_1", "Grandy", 10, 500, 0, 0, 07, 0),
            new CarModel("Enemy_Standard_Car_1", "Grandy", 10, 500, 0, 0, 09, 0),
            new CarModel("Enemy_Standard_Car_1", "Grandy", 10, 500, 0, 0, 11, 0),
            new CarModel("Enemy_Standard_Car_2", "Grandy", 10, 500, 0, 0, 12, 0),
            new CarModel("Enemy_Standard_Car_2", "Grandy", 10, 500, 0, 0, 13, 0),
            new CarModel("Enemy_Standard_Car_2", "Grandy", 10, 500, 0, 0, 14, 0),
            new CarModel("Enemy_Standard_Car_3", "Grandy", 10, 500, 0, 0, 15, 0),
            new CarModel("Enemy_Standard_Car_3", "Grandy", 10, 500, 0, 0, 16, 0),
            new CarModel("Enemy_Standard_Car_3", "Grandy", 10, 500, 0, 0, 17, 0),
            new CarModel("Enemy_Standard_Car_4", "Grandy", 10, 500, 0, 0, 18, 0),
            new CarModel("Enemy_Standard_Car_4", "Grandy", 10, 500, 0, 0, 19, 0),
            new CarModel("Enemy_Standard_Car_4", "Grandy", 10, 500, 0, 0, 20, 0),
        };
    }

    /// <summary>
    /// Same numeric columns and names as the standard list. Only the ids differ: rows 0 and 1 use
    /// suffixes 0 and 1, and rows 2 to 14 all share Enemy_Armed_Car_2.
    /// </summary>
    public static ArrayList GetEnemyArmedCarsList()
    {
        // As in the standard list, the leading-zero literals are decimal, so the seventh argument
        // runs 1, 3, 5, 7, 9, 11, 12 … 20 across the fifteen rows.
        return new ArrayList { 
            new CarModel("Enemy_Armed_Car_0", "Shandy", 10, 500, 0,0, 01,0),
            new CarModel("Enemy_Armed_Car_1", "Mandy", 10, 500, 0, 0, 03, 0),
            new CarModel("Enemy_Armed_Car_2", "Grandy", 10, 500, 0, 0, 05, 0),
            new CarModel("Enemy_Armed_Car_2", "Grandy", 10, 500, 0, 0, 07, 0),
            new CarModel("Enemy_Armed_Car_2", "Grandy", 10, 500, 0, 0, 09, 0),
            new CarModel("Enemy_Armed_Car_2", "Grandy", 10, 500, 0, 0, 11, 0),
            new CarModel("Enemy_Armed_Car_2", "Grandy", 10, 500, 0, 0, 12, 0),
            new CarModel("Enemy_Armed_Car_2", "Grandy", 10, 500, 0, 0, 13, 0),
            new CarModel("Enemy_Armed_Car_2", "Grandy", 10, 500, 0, 0, 14, 0),
            new CarModel("Enemy_Armed_Car_2", "Grandy", 10, 500, 0, 0, 15, 0),
            new CarModel("Enemy_Armed_Car_2", "Grandy", 10, 500, 0, 0, 16, 0),
            new CarModel("Enemy_Armed_Car_2", "Grandy", 10, 500, 0, 0, 17, 0),
            new CarModel("Enemy_Armed_Car_2", "Grandy", 10, 500, 0, 0, 18, 0),
            new CarModel("Enemy_Armed_Car_2", "Grandy", 10, 500, 0, 0, 19, 0),
            new CarModel("Enemy_Armed_Car_2", "Grandy", 10, 500, 0, 0, 20, 0),
        };
    }

    /// <summary>
    /// Only three rows here, unlike the fifteen-row tables. An index above 2 is out of range for
    /// this ArrayList.
    /// </summary>
    public static ArrayList GetEnemyBonusCarsList()
    {
        // This is the one car list where the third argument changes per row: 10, 50 and 250, each
        // five times the previous one. The fifth argument is 1, 4 and 12, and the sixth, seventh
        // and last arguments are all 0.
        return new ArrayList { 
            new CarModel("Enemy_Bonus_Car_0", "Health", 10, 500, 1, 0, 0, 0),
            new CarModel("Enemy_Bonus_Car_1", "Cash", 50, 500, 4, 0, 0, 0),
            new CarModel("Enemy_Bonus_Car_2", "Explosion", 250, 500, 12, 0, 0, 0),
        };
    }

    /// <summary>
    /// Fifteen nitrous upgrade steps. The first argument climbs by 0.2 from 2 to 4.6 and then jumps
    /// by 0.4 to 5 on the final row, and the second argument is 0 throughout.
    /// </summary>
    public static ArrayList GetHeroPowerUpNitrousList()
    {
        // The third argument grows by about 2.7 times per row, for example 1500 × 2.72 ≈ 4075,
        // until the last step, which is only about 1.18 times (663620000 to 786320000). These are
        // int literals, so any value above 2,147,483,647 would become a long literal instead.
        return new ArrayList {
            new PowerupModel(2,0,1500),
            new PowerupModel(2.2f,0,4075),
            new PowerupModel(2.4f,0,11085),
            new PowerupModel(2.6f,0,30130),
            new PowerupModel(2.8f,0,81895),
            new PowerupModel(3,0,222620),
            new PowerupModel(3.2f,0,605145),
            new PowerupModel(3.4f,0,1644000),
            new PowerupModel(3.6f,0,4471000),
            new PowerupModel(3.8f,0,12154000),
            new PowerupModel(4,0,33039000),
            new PowerupModel(4.2f,0,89811000),
            new PowerupModel(4.4f,0,244132000),
            new PowerupModel(4.6f,0,663620000),
            new PowerupModel(5,0,786320000),
        };
    }

    /// <summary>
    /// Same first-argument ladder as the nitrous table, from 2 to 4.6 in 0.2 steps and then 5. The
    /// rows are separate objects, so changing one table's ladder does not change the others.
    /// </summary>
    public static ArrayList GetHeroPowerUpMagneticFieldList()
    {
        // The third argument again grows by about 2.7 times per row, from 60 to 165 to 445. The
        // last step, from 26544000 to 37196000, is only about 1.4 times.
        return new ArrayList {
            new PowerupModel(2,0,60),
            new PowerupModel(2.2f,0,165),
            new PowerupModel(2.4f,0,445),
            new PowerupModel(2.6f,0,1205),
            new PowerupModel(2.8f,0,3275),
            new PowerupModel(3,0,8905),
            new PowerupModel(3.2f,0,24205),
            new PowerupModel(3.4f,0,65800),
            new PowerupModel(3.6f,0,178855),
            new PowerupModel(3.8f,0,486185),
            new PowerupModel(4,0,1321000),
            new PowerupModel(4.2f,0,3592000),
            new PowerupModel(4.4f,0,9765000),
            new PowerupModel(4.6f,0,26544000),
            new PowerupModel(5,0,37196000),
        };
            
    }

    /// <summary>
    /// Damage upgrade steps, sharing the 2 to 5 first-argument ladder and a 0 second argument with
    /// the nitrous and magnetic field tables.
    /// </summary>
    public static ArrayList GetHeroPowerUpDamageList()
    {
        // The third argument goes from 540 to 1470, about 2.7 times, and keeps roughly that ratio
        // until the final step, from 238903000 to 457924000, which is about 1.9 times.
        return new ArrayList {
            new PowerupModel(2,0,540),
            new PowerupModel(2.2f,0,1470),
            new PowerupModel(2.4f,0,3990),
            new PowerupModel(2.6f,0,10845),
            new PowerupModel(2.8f,0,29485),
            new PowerupModel(3,0,80145),
            new PowerupModel(3.2f,0,217850),
            new PowerupModel(3.4f,0,592180),
            new PowerupModel(3.6f,0,1609000),
            new PowerupModel(3.8f,0,4375000),
            new PowerupModel(4,0,11894000),
            new PowerupModel(4.2f,0,32332000),
            new PowerupModel(4.4f,0,87887000),
            new PowerupModel(4.6f,0,238903000),
            new PowerupModel(5,0,457924000),
        };
            
    }

    /// <summary>
    /// Another fifteen-row ladder with the same first two columns as the damage table.
    /// </summary>
    public static ArrayList GetHeroPowerUpRepList()
    {
        // The third argument starts at 960 and grows by about 2.7 times per row. The final step,
        // from 424716000 to 762482000, is about 1.8 times.
        return new ArrayList {
            new PowerupModel(2,0,960),
            new PowerupModel(2.2f,0,2610),
            new PowerupModel(2.4f,0,7095),
            new PowerupModel(2.6f,0,19280),
            new PowerupModel(2.8f,0,52415),
            new PowerupModel(3,0,142475),
            new PowerupModel(3.2f,0,387290),
            new PowerupModel(3.4f,0,1052000),
            new PowerupModel(3.6f,0,2861000),
            new PowerupModel(3.8f,0,7778000),
            new PowerupModel(4,0,21145000),
            new PowerupModel(4.2f,0,57479000),
            new PowerupModel(4.4f,0,156244000),
            new PowerupModel(4.6f,0,424716000),
            new PowerupModel(5,0,762482000),
        };
            
    }

    /// <summary>
    /// This ladder differs from the other power-up tables: the first argument is 0 except on rows 8
    /// to 12, where it is 10, and the second argument carries the growth.
    /// </summary>
    public static ArrayList GetHeroPowerUpHealList()
    {
        // The second argument is 10 on row 0, then 17 on row 1, and rises by one per row to 30 on
        // row 14. The third argument grows by about 2.7 times (240 to 650) until the last step,
        // from 106179000 to 324867000, which is about 3 times.
        return new ArrayList {
            new PowerupModel(0,10,240),
            new PowerupModel(0,17,650),
            new PowerupModel(0,18,1775),
            new PowerupModel(0,19,4820),
            new PowerupModel(0,20,13105),
            new PowerupModel(0,21,35620),
            new PowerupModel(0,22,96825),
            new PowerupModel(0,23,263190),
            new PowerupModel(10,24,715430),
            new PowerupModel(10,25,1944000),
            new PowerupModel(10,26,5286000),
            new PowerupModel(10,27,14369000),
            new PowerupModel(10,28,39061000),
            new PowerupModel(0,29,106179000),
            new PowerupModel(0,30,324867000),
        };
            
    }

    /// <summary>
    /// Each inner list is one pattern. Each entry names an obstacle type, a lane number from 1 to
    /// 5, and a delay in seconds counted from the pattern's start. The
    /// spawnModel variable is reassigned to a new list before each pattern.
    /// Reusing the old list instead would append every later entry into patterns already added.
    /// </summary>
    public static List<List<SpawnModel>> GetExclusiveSpawnPatternList() {
        // Patterns are stored in the order they are added, so a pattern's index is its position
        // here. This method builds eight of them.
        List<List<SpawnModel>> spawnPatternsList = new List<List<SpawnModel>>();
        List<SpawnModel> spawnModel = new List<SpawnModel>();

        // Pattern 0 has two waves: lanes 2 and 4 at 0.5 s, then lanes 1, 3 and 5 at 2.5 s. Between
        // them the two waves cover all five lanes once.
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 2, 0.5f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 4, 0.5f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 1, 2.5f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 3, 2.5f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 5, 2.5f));

        spawnPatternsList.Add(spawnModel);

        // Pattern 1 sweeps one missile across lanes 1 to 5 at 1.2 s intervals, so the last one
        // lands at 4 × 1.2 = 4.8 s.
        spawnModel = new List<SpawnModel>();
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 1, 0.0f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 2, 1.2f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 3, 2.4f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 4, 3.6f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 5, 4.8f));

        spawnPatternsList.Add(spawnModel);

        // Pattern 2 mirrors pattern 1, sweeping lanes 5 to 1 with the same 1.2 s timing.
        spawnModel = new List<SpawnModel>();
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 5, 0.0f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 4, 1.2f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 3, 2.4f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 2, 3.6f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 1, 4.8f));

        spawnPatternsList.Add(spawnModel);

        // Pattern 3 fires lanes 2, 3 and 4 together at 0.5 s and then the two outer lanes at 2.5
        // s, so the second wave hits exactly the lanes the first wave left open.
        spawnModel = new List<SpawnModel>();
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 2, 0.5f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 3, 0.5f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 4, 0.5f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 1, 2.5f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 5, 2.5f));

        spawnPatternsList.Add(spawnModel);

        // From here on the patterns use RoadBlock. Pattern 4 closes in from the edges: lanes 1 and
        // 5 at 0 s, lanes 2 and 4 at 1.0 s, and lane 3 last at 2.0 s.
        spawnModel = new List<SpawnModel>();
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 1, 0.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 5, 0.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 2, 1.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 4, 1.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 3, 2.0f));

        spawnPatternsList.Add(spawnModel);

        // Pattern 5 is a lane 1 to lane 5 sweep in 1.0 s steps, ending at 4.0 s.
        spawnModel = new List<SpawnModel>();
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 1, 0.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 2, 1.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 3, 2.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 4, 3.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 5, 4.0f));

        spawnPatternsList.Add(spawnModel);

        // Pattern 6 mirrors pattern 5, from lane 5 down to lane 1.
        spawnModel = new List<SpawnModel>();
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 5, 0.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 4, 1.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 3, 2.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 2, 3.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 1, 4.0f));

        spawnPatternsList.Add(spawnModel);

        // Pattern 7 has only four entries: lanes 1 and 4 at 0.5 s, then lanes 2 and 5 at 2.0 s.
        // Lane 3 gets no block in this pattern.
        spawnModel = new List<SpawnModel>();
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 1, 0.5f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 4, 0.5f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 2, 2.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 5, 2.0f));

        spawnPatternsList.Add(spawnModel);

        // Returns all eight patterns. A caller that picks one at random by index should use the
        // list's Count rather than a fixed number, because the count changes when patterns are
        // added or removed.
        return spawnPatternsList;
    }
    /// <summary>
    /// Five patterns, built the same way as the exclusive set, with a fresh inner list before each
    /// pattern. All of them start their first entries at 0 s.
    /// </summary>
    public static List<List<SpawnModel>> GetSpawnPatternList() {
        List<List<SpawnModel>> spawnPatternsList = new List<List<SpawnModel>>();
        List<SpawnModel> spawnModel = new List<SpawnModel>();

        // Pattern 0 fires lanes 1 to 3 at 0 s and lanes 3 to 5 at 1.5 s. Lane 3 appears in both
        // waves.
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 1, 0f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 2, 0f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 3, 0f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 3, 1.5f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 4, 1.5f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 5, 1.5f));

        spawnPatternsList.Add(spawnModel);

        // Pattern 1 swaps the order of pattern 0's waves: lanes 3 to 5 first, then lanes 1 to 3 at
        // 1.5 s.
        spawnModel = new List<SpawnModel>();
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 3, 0f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 4, 0f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 5, 0f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 1, 1.5f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 2, 1.5f));
        spawnModel.Add(new SpawnModel(SpawnType.Missile, 3, 1.5f));

        spawnPatternsList.Add(spawnModel);

        // Pattern 2 is a wall on lanes 1 and 2 repeated every 1.0 s from 0 to 4.0 s, giving ten
        // entries (five times, two lanes each).
        spawnModel = new List<SpawnModel>();
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 1, 0.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 2, 0.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 1, 1.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 2, 1.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 1, 2.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 2, 2.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 1, 3.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 2, 3.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 1, 4.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 2, 4.0f));

        spawnPatternsList.Add(spawnModel);

        // Pattern 3 is the same wall mirrored onto lanes 4 and 5.
        spawnModel = new List<SpawnModel>();
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 4, 0.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 5, 0.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 4, 1.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 5, 1.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 4, 2.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 5, 2.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 4, 3.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 5, 3.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 4, 4.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 5, 4.0f));

        spawnPatternsList.Add(spawnModel);

        // Pattern 4 is the shortest: two road blocks at 0 s on the outermost lanes, leaving lanes
        // 2 to 4 open.
        spawnModel = new List<SpawnModel>();
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 1, 0.0f));
        spawnModel.Add(new SpawnModel(SpawnType.RoadBlock, 5, 0.0f));

        spawnPatternsList.Add(spawnModel);

        // Returns five patterns.
        return spawnPatternsList;
    }


    /// <summary>
    /// Fifteen offsets, the same count as the main weapon table. x is 0 on every entry and only y
    /// varies, between 51.3 and 66.5.
    /// </summary>
    public static List<Vector2> GetUIMainWeaponPositionsList() {
        // Vector2 is a struct, so list[i].y = … does not compile. To change one entry, read it
        // into a local, edit the local, and assign it back to list[i].
        return new List<Vector2> {
            new Vector2(0,55),
            new Vector2(0,66.5f),
            new Vector2(0,54.5f),
            new Vector2(0,58.7f),
            new Vector2(0,62.7f),
            new Vector2(0,51.7f),
            new Vector2(0,64.2f),
            new Vector2(0,56),
            new Vector2(0,51.7f),
            new Vector2(0,61.5f),
            new Vector2(0,60.3f),
            new Vector2(0,51.3f),
            new Vector2(0,58.3f),
            new Vector2(0,63),
            new Vector2(0,65.4f),
        };
    }
    /// <summary>
    /// Fifteen offsets where both axes vary: x runs from 11 to 18 and y from -3 to 11. Rows 0 and 2
    /// have negative y, and rows 9 and 10 are both (15, 5).
    /// </summary>
    public static List<Vector2> GetUISecondaryWeaponPositionsList() {
        // Unlike the main weapon offsets, whose x is always 0, these entries shift sideways as
        // well. The list must keep exactly fifteen entries so that every row index 0 to 14 used
        // elsewhere stays in range.
        return new List<Vector2> {
            new Vector2(18,-3),
            new Vector2(18,5),
            new Vector2(18,-0.4f),
            new Vector2(16,2),
            new Vector2(18,7),
            new Vector2(14,5),
            new Vector2(11,11),
            new Vector2(12,5),
            new Vector2(16,7),
            new Vector2(15,5),
            new Vector2(15,5),
            new Vector2(14,4),
            new Vector2(14.5f,7),
            new Vector2(15.5f,7),
            new Vector2(14,10),
        };
    }

}
