using UnityEngine;

/// <summary>
/// The physical skill; its exp is slot CharacterManager.expType.PhysicalExp.
/// </summary>
public class PhysicalSkill : Skill
{
}
