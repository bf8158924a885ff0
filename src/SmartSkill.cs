using UnityEngine;

/// <summary>
/// The smart skill; its exp is slot CharacterManager.expType.SmartExp.
/// </summary>
public class SmartSkill : Skill
{
}
