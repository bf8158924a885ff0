using UnityEngine;

/// <summary>
/// The social skill; its exp is slot CharacterManager.expType.SocialExp.
/// </summary>
public class SocialSkill : Skill
{
}
