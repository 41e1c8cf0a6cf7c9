/*
 * Lists the mission setup for each level class from Mission10 to Mission62. Each constructor
 * places one mission type object in package1 and two to four in package2, which are read back
 * through BaseMission's getters. Every entry is built with new at construction time, so no two
 * instances, and neither package of one instance, share a mission object even when the arguments
 * match. Mission itself only nests MissionKeys, the type numbers that other code checks.
 */
using UnityEngine;

public class Mission
{
    /// <summary>
    /// The mission types UIManager.CanShowUICampA asks GameManager.GetMissionStatus about: no soldier
    /// may be called (11), only the package's soldiers may be used (3).
    /// </summary>
    public static class MissionKeys
    {
        /// <summary>
        /// MissionType17 to MissionType20 each store their own number in type, so these keys follow
        /// that numbering.
        /// </summary>
        public const int CompletedFullUnit = 11;
        public const int CompletedPackUnitAssign = 3;
    }
}

class Mission10 : BaseMission {
	public Mission10(){
		// package1 uses MissionType0 with 30, while package2 uses it with 20, so the two packages
		// can give one type different values.
		package1 = new MissionType0(30);
		package2 = new BaseMissionType[]{new MissionType0(20), new MissionType1(35), new MissionType2(120) };
	}
}

class Mission11 : BaseMission {
	public Mission11(){
		// Each MissionType3 gets its own new array, so package1 and package2 never share an id
		// list, even when the ids match.
		package1 = new MissionType3(new int[]{61001});
		package2 = new BaseMissionType[]{new MissionType3(new int[]{61001}), new MissionType4(30, 90), new MissionType2(120) };
	}
}

class Mission12 : BaseMission {
	public Mission12(){
		package1 = new MissionType3(new int[]{62001, 61002});
		package2 = new BaseMissionType[]{new MissionType3(new int[]{62001, 61002}), new MissionType4(30, 90), new MissionType0(40) };
	}
}

class Mission13 : BaseMission {
	public Mission13(){
		package1 = new MissionType3(new int[]{62001, 61002});
		package2 = new BaseMissionType[]{new MissionType3(new int[]{62001, 61002}), new MissionType4(35, 90), new MissionType1(30), new MissionType0(30) };
	}
}

class Mission14 : BaseMission {
	public Mission14(){
		package1 = new MissionType3(new int[]{61001});
		package2 = new BaseMissionType[]{new MissionType3(new int[]{61001}), new MissionType1(30), new MissionType0(40)};
	}
}

class Mission15 : BaseMission {
	public Mission15(){
		package1 = new MissionType3(new int[]{62001, 61002});
		package2 = new BaseMissionType[]{ new MissionType3(new int[]{62001, 61002}), new MissionType1(30), new MissionType0(20), new MissionType5(90)};
	}
}

class Mission16 : BaseMission {
	public Mission16(){
		// package1 repeats no package2 entry here: it uses MissionType4 with 25 and 90, while
		// package2 uses 35 and 100.
		package1 = new MissionType4(25, 90);
		package2 = new BaseMissionType[]{ new MissionType3(new int[]{61001, 62002}), new MissionType4(35, 100), new MissionType6(2,150)};
	}
}

class Mission17 : BaseMission {
	public Mission17(){
		// MissionType7 gets 1200 for both arguments here, but 1200 and 110 in package2, so only
		// the second argument differs.
		package1 = new MissionType7(1200, 1200);
		package2 = new BaseMissionType[]{ new MissionType3(new int[]{62001}), new MissionType7(1200, 110), new MissionType6(1,90)};
	}
}

class Mission18 : BaseMission {
	public Mission18(){
		package1 = new MissionType4(12, 90);
		package2 = new BaseMissionType[]{new MissionType3(new int[]{62001, 61002}), new MissionType6(2,150), new MissionType4(18, 120)};
	}
}

class Mission19 : BaseMission {
	public Mission19(){
		// package2 raises MissionType7's first argument from 900 to 1150 and keeps the second at
		// 100.
		package1 = new MissionType7(900, 100);
		package2 = new BaseMissionType[]{new MissionType7(1150, 100), new MissionType6(2,150), new MissionType3(new int[]{61001, 62002})};
	}
}

class Mission20 : BaseMission {
	public Mission20(){
		package1 = new MissionType4(30, 90);
		package2 = new BaseMissionType[]{new MissionType4(35, 90), new MissionType6(2,150), new MissionType3(new int[]{62001, 61002})};
	}
}

class Mission21 : BaseMission {
	public Mission21(){
		// package2 has just two entries, as in Mission23 and Mission25: a repeat of package1 and a
		// single-id MissionType3.
		package1 = new MissionType8(35);
		package2 = new BaseMissionType[]{new MissionType8(35), new MissionType3(new int[]{62001})};
	}
}

class Mission22 : BaseMission {
	public Mission22(){
		package1 = new MissionType8(35);
		package2 = new BaseMissionType[]{new MissionType3(new int[]{61001, 61002, 61003}), new MissionType8(50)};
	}
}

class Mission23 : BaseMission {
	public Mission23(){
		package1 = new MissionType8(35);
		package2 = new BaseMissionType[]{new MissionType7(1000, 100), new MissionType8(40)};
	}
}

class Mission24 : BaseMission {
	public Mission24(){
		// package2 gives MissionType6 a lower second argument than package1: 150 to 135 here, 150
		// to 120 in Mission25 and 120 to 100 in Mission26.
		package1 = new MissionType6(2, 150);
		package2 = new BaseMissionType[]{new MissionType3(new int[]{61001}), new MissionType6(2, 135), new MissionType9(280)};
	}
}

class Mission25 : BaseMission {
	public Mission25(){
		package1 = new MissionType6(2, 150);
		package2 = new BaseMissionType[]{new MissionType6(2, 120), new MissionType7(2600, 200)};
	}
}

class Mission26 : BaseMission {
	public Mission26(){
		package1 = new MissionType6(2, 120);
		// The only MissionType11 in these classes, given 90.
		package2 = new BaseMissionType[]{new MissionType6(2, 100), new MissionType10(), new MissionType11(90)};
	}
}

class Mission27 : BaseMission {
	public Mission27(){
		// In Mission28 to Mission30, package2 raises MissionType8 from 50 to 60; here it drops to
		// 40.
		package1 = new MissionType8(50);
		package2 = new BaseMissionType[]{new MissionType8(40), new MissionType12(150), new MissionType2(60)};
	}
}

class Mission28 : BaseMission {
	public Mission28(){
		package1 = new MissionType8(50);
		package2 = new BaseMissionType[]{new MissionType8(60), new MissionType13(), new MissionType14(120)};
	}
}

class Mission29 : BaseMission {
	public Mission29(){
		package1 = new MissionType8(50);
		package2 = new BaseMissionType[]{new MissionType8(60), new MissionType15(15), new MissionType12(150)};
	}
}

class Mission30 : BaseMission {
	public Mission30(){
		package1 = new MissionType8(50);
		package2 = new BaseMissionType[]{new MissionType8(60), new MissionType6(2, 120), new MissionType3(new int[]{63001, 61002, 62003}), new MissionType0(80)};
	}
}

class Mission31 : BaseMission {
	public Mission31(){
		package1 = new MissionType16(3, new int[]{1,2});
		// MissionType17 with 60 completes once the hero has killed 60 enemies, counted from its
		// Init.
		package2 = new BaseMissionType[]{new MissionType16(3, new int[]{1,2}), new MissionType13(), new MissionType17(60)};
	}
}

class Mission32 : BaseMission {
	public Mission32(){
		package1 = new MissionType16(3, new int[]{1,2});
		package2 = new BaseMissionType[]{new MissionType16(3, new int[]{1,2}), new MissionType17(50), new MissionType2(90)};
	}
}

class Mission33 : BaseMission {
	public Mission33(){
		// MissionType16 takes {3,4,5} here and in Mission34; its other uses pass {1,2} or {1,2,3}.
		package1 = new MissionType16(3, new int[]{3,4,5});
		package2 = new BaseMissionType[]{new MissionType16(3, new int[]{3,4,5}), new MissionType8(25), new MissionType13()};
	}
}

class Mission34 : BaseMission {
	public Mission34(){
		package1 = new MissionType16(3, new int[]{3,4,5});
		package2 = new BaseMissionType[]{new MissionType16(3, new int[]{3,4,5}), new MissionType8(35), new MissionType2(50)};
	}
}

class Mission35 : BaseMission {
	public Mission35(){
		package1 = new MissionType16(3, new int[]{1,2});
		package2 = new BaseMissionType[]{new MissionType16(3, new int[]{1,2}), new MissionType8(45), new MissionType0(50)};
	}
}

class Mission36 : BaseMission {
	public Mission36(){
		// MissionType18 with 50 writes 50 into GameManager.Instance.PercentRecoverOfHero on Init
		// and counts as completed from the start.
		package1 = new MissionType18(50);
		package2 = new BaseMissionType[]{new MissionType18(50), new MissionType3(new int[]{61001, 61002, 61003, 61004}), new MissionType5(80)};
	}
}

class Mission37 : BaseMission {
	public Mission37(){
		package1 = new MissionType18(30);
		package2 = new BaseMissionType[]{new MissionType3(new int[]{63001, 63002, 62003}), new MissionType18(30), new MissionType5(80)};
	}
}

class Mission38 : BaseMission {
	public Mission38(){
		// package2 matches Mission37 entry for entry; only package1's MissionType18 differs, 50
		// here against 30.
		package1 = new MissionType18(50);
		package2 = new BaseMissionType[]{new MissionType3(new int[]{63001, 63002, 62003}), new MissionType18(30), new MissionType5(80)};
	}
}

class Mission39 : BaseMission {
	public Mission39(){
		package1 = new MissionType18(30);
		package2 = new BaseMissionType[]{new MissionType3(new int[]{63001, 63002, 62003}), new MissionType18(20), new MissionType2(200)};
	}
}

class Mission40 : BaseMission {
	public Mission40(){
		package1 = new MissionType18(20);
		// MissionType19 with {1,2,3} builds the English text "Hero only use skill 1 and 2 and 3".
		package2 = new BaseMissionType[]{new MissionType5(60), new MissionType18(15), new MissionType19(new int[]{1,2,3})};
	}
}

class Mission41 : BaseMission {
	public Mission41(){
		package1 = new MissionType15(10);
		package2 = new BaseMissionType[]{new MissionType15(10), new MissionType3(new int[]{61001, 62002}), new MissionType2(45)};
	}
}

class Mission42 : BaseMission {
	public Mission42(){
		package1 = new MissionType8(55);
		package2 = new BaseMissionType[]{new MissionType8(55), new MissionType5(80), new MissionType3(new int[]{63001, 61002, 62003})};
	}
}

class Mission43 : BaseMission {
	public Mission43(){
		// MissionType17 with 70 sits in both packages as separate objects, each with its own
		// counters.
		package1 = new MissionType17(70);
		package2 = new BaseMissionType[]{new MissionType3(new int[]{62001, 62002, 62003}), new MissionType17(70), new MissionType7(2000, 180)};
	}
}

class Mission44 : BaseMission {
	public Mission44(){
		package1 = new MissionType15(10);
		package2 = new BaseMissionType[]{new MissionType15(10), new MissionType3(new int[]{61001, 62002, 61003, 61004}), new MissionType2(45)};
	}
}

class Mission45 : BaseMission {
	public Mission45(){
		package1 = new MissionType8(60);
		package2 = new BaseMissionType[]{new MissionType8(60), new MissionType19(new int[]{1,2}), new MissionType14(120), new MissionType3(new int[]{63001, 61002, 62003, 61004})};
	 }
}

class Mission46 : BaseMission {
	public Mission46(){
		package1 = new MissionType17(65);
		package2 = new BaseMissionType[]{new MissionType17(65), new MissionType3(new int[]{61001, 61002, 62003, 61004}), new MissionType7(3600, 300)};
	}
}

class Mission47 : BaseMission {
	public Mission47(){
		package1 = new MissionType15(10);
		package2 = new BaseMissionType[]{new MissionType15(10), new MissionType3(new int[]{61001, 62002, 61003, 61004}), new MissionType7(3600, 300)};
	}
}

class Mission48 : BaseMission {
	public Mission48(){
		package1 = new MissionType8(60);
		package2 = new BaseMissionType[]{new MissionType8(60), new MissionType3(new int[]{63001, 63002, 63003}), new MissionType4(70, 120)};
	}
}

class Mission49 : BaseMission {
	public Mission49(){
		package1 = new MissionType17(70);
		package2 = new BaseMissionType[]{new MissionType17(70), new MissionType3(new int[]{62001, 61002, 62003, 62004}), new MissionType4(40, 120)};
	}
}

class Mission50 : BaseMission {
	public Mission50(){
		package1 = new MissionType15(10);
		package2 = new BaseMissionType[]{new MissionType15(10), new MissionType3(new int[]{63001, 62002}), new MissionType7(3600, 300)};
	}
}

class Mission51 : BaseMission {
	public Mission51(){
		package1 = new MissionType4(30, 85);
		package2 = new BaseMissionType[]{new MissionType4(30, 85), new MissionType2(100), new MissionType10()};
	}
}

class Mission52 : BaseMission {
	public Mission52(){
		package1 = new MissionType6(3, 130);
		package2 = new BaseMissionType[]{new MissionType6(3, 130), new MissionType2(100), new MissionType10()};
	}
}

class Mission53 : BaseMission {
	public Mission53(){
		package1 = new MissionType3(new int[]{61001, 62002, 61003, 61004});
		package2 = new BaseMissionType[]{new MissionType3(new int[]{61001, 62002, 61003, 61004}), new MissionType2(100), new MissionType13()};
	}
}

class Mission54 : BaseMission {
	public Mission54(){
		package1 = new MissionType3(new int[]{61001, 62002, 61003, 61004});
		// The only MissionType20 here; it puts 30 into lvlSoldier.
		package2 = new BaseMissionType[]{new MissionType3(new int[]{61001, 62002, 61003, 61004}), new MissionType20(30), new MissionType13()};
	}
}

class Mission55 : BaseMission {
	public Mission55(){
		package1 = new MissionType3(new int[]{61001, 62002, 61003, 61004});
		package2 = new BaseMissionType[]{new MissionType3(new int[]{61001, 62002, 61003, 61004}), new MissionType4(30, 80), new MissionType6(3, 120)};
	}
}

class Mission56 : BaseMission {
	public Mission56(){
		// package2 raises MissionType7's first argument from 1800 to 2000 and keeps 150.
		package1 = new MissionType7(1800, 150);
		package2 = new BaseMissionType[]{new MissionType7(2000, 150), new MissionType0(50), new MissionType14(100)};
	}
}

class Mission57 : BaseMission {
	public Mission57(){
		package1 = new MissionType16(3, new int[]{1,2,3});
		package2 = new BaseMissionType[]{new MissionType16(3, new int[]{1,2,3}), new MissionType0(50), new MissionType14(100)};
	}
}

class Mission58 : BaseMission {
	public Mission58(){
		// package2 lowers MissionType7's second argument from 200 to 180, the same change
		// Mission59 makes.
		package1 = new MissionType7(2400, 200);
		package2 = new BaseMissionType[]{new MissionType7(2400, 180), new MissionType14(120), new MissionType17(60)};
	}
}

class Mission59 : BaseMission {
	public Mission59(){
		package1 = new MissionType7(2400, 200);
		package2 = new BaseMissionType[]{new MissionType7(2400, 180), new MissionType0(50), new MissionType17(60), new MissionType3(new int[]{62001, 61002, 63003, 62004})};
	}
}

class Mission60 : BaseMission {
	public Mission60(){
		package1 = new MissionType16(3, new int[]{1,2,3});
		package2 = new BaseMissionType[]{new MissionType16(3, new int[]{1,2,3}), new MissionType0(50), new MissionType14(120), new MissionType3(new int[]{62001, 61002, 63003, 62004})};
	}
}

class Mission61 : BaseMission {
	public Mission61(){
		// package1 reuses package2's first entry, and MissionType16 appears only in package2.
		package1 = new MissionType0(50);
		package2 = new BaseMissionType[]{new MissionType0(50), new MissionType16(3, new int[]{1,2,3}), new MissionType5(60)};
	}
}

class Mission62 : BaseMission {
	public Mission62(){
		// Same arguments as Mission57 in both packages.
		package1 = new MissionType16(3, new int[]{1,2,3});
		package2 = new BaseMissionType[]{new MissionType16(3, new int[]{1,2,3}), new MissionType0(50), new MissionType14(100)};
	}
}
