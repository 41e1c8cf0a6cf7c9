/*
 * Base for level mission sets: subclasses fill package1 and the package2 array, read through the
 * getters.
 */
using UnityEngine;

public class BaseMission {
	protected BaseMissionType package1;
	protected BaseMissionType[] package2;
	
	public BaseMission(){
		
	}
	
	public BaseMissionType Package1{
		get{return package1;}
	}
	public BaseMissionType[] Package2{
		get{return package2;}
	}
}
