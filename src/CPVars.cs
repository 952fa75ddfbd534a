/*
 * Game variables that survive scene loads. The first copy marks itself DontDestroyOnLoad, and any
 * later copy destroys itself in Awake. Quester and Loading read and write these fields by name
 * through SetVar and GetVar, which use reflection on public fields. A field's name is therefore
 * also its key.
 */
using System.Reflection;
using UnityEngine;

public class CPVars : MonoBehaviour
{
    private static CPVars instance;
    
    public static CPVars Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<CPVars>();

                if (instance == null)
                {
                    GameObject singleton = new GameObject("VariablesSingleton");
                    instance = singleton.AddComponent<CPVars>();
                    DontDestroyOnLoad(singleton);
                }
            }
            return instance;
        }
    }

    public string p_name = "";
    public int lastSlot = -1;
    public int newGame = -1;
    public int map = 3;
    public int miniJournal = 1;
    
    public int daytime;
    public int item_muffin = 1;
    
    public void SetVar(string variableName, int newValue)
    {
        // GetField finds only public instance fields. SetValue with an int works only on int
        // fields, so a string field such as p_name cannot be written here.
        FieldInfo field = GetType().GetField(variableName);
        if (field != null)
        {
            field.SetValue(this, newValue);
            Debug.Log($"Variable {variableName} set to {newValue}");
        }
        else
        {
            Debug.LogWarning($"Variable {variableName} not found!");
        }
    }
    
    public object GetVar(string variableName)
    {
        FieldInfo field = GetType().GetField(variableName);
        if (field != null)
        {
            // The value comes back boxed, and callers cast it, for example to int for item_muffin.
            return field.GetValue(this);
        }
        
        Debug.LogWarning($"Variable {variableName} not found!");
        // A missing name returns null, and a caller's (int) cast of that null throws.
        return null;
    }
    
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
    }
    
    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Resets progress for a new game. Here map becomes 10, while a freshly created component
    /// starts at 3.
    /// </summary>
    public void SetDefaults()
    {
        p_name = "";
        lastSlot = -1;
        newGame = -1;
        map = 10;
        miniJournal = 1;
        daytime = 0;
        item_muffin = 1;
    }
}
