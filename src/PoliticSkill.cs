using UnityEngine;

/// <summary>
/// The politic skill; its exp is slot CharacterManager.expType.PoliticExp.
/// </summary>
public class PoliticSkill : Skill
{
}
