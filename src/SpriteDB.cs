/*
 * Serializable wrappers that hold a sprite array and a skill item list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpriteWrapper
{ public Sprite[] arrSprite; }

[System.Serializable]
public class ListWrapper
{ public List<SkillItemBase> arrSkill; }
