/*
 * Abstract base for experience amounts stored as ScriptableObject assets, with the value held in
 * the serialized field.
 */
using UnityEngine;

public abstract class Exp : ScriptableObject
{
	[SerializeField] protected int expValue;

    
    public abstract int GetExp();

	public abstract void SetExp(int exp);
    
    public abstract void SaveExp();
    
    public abstract int AddExp(int exp);

}
