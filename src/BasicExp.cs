/*
 * Keeps one experience amount in the inherited serialized field; reads and writes return or
 * replace it directly.
 */
using UnityEngine;


public class BasicExp : Exp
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
        // Adds in place and returns the new total, so 10 plus a delta of 5 stores and returns 15.
        return expValue += exp;
    }
    #endregion
}
