/*
 * Keeps a single experience amount in the inherited field; AddExp adds in place and returns the
 * updated value.
 */
using UnityEngine;

public class SmartExp : Exp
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
