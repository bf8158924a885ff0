using UnityEngine;

/// <summary>
/// The creativity skill; its exp is slot CharacterManager.expType.CreativityExp.
/// </summary>
public class CreativitySkill : Skill
{
}
