/*
 * Keeps one experience amount in the base class's serialized field; AddExp adds in place and
 * returns the updated total.
 */
using UnityEngine;

public class CreativityExp : Exp
{

    #region public methods

    public override int GetExp()
    {
        return expValue;
    }

    public override void SetExp(int exp)
    {
        expValue = exp;
    }

    public override void SaveExp()
    {
    }

    public override int AddExp(int exp)
    {
        return expValue += exp;
    }
    #endregion
}
