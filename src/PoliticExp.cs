/*
 * Holds one experience amount in the base serialized field; AddExp adds the delta in place and
 * returns the total.
 */
using UnityEngine;

public class PoliticExp : Exp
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
