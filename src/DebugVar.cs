/*
 * Typed watch variables that register themselves by name with DebugConsole when built, so the
 * console can read their current values boxed through GetValue.
 */
using UnityEngine;

public abstract class WatchVar
{
    private string _name = "Default WatchFloat";
    public WatchVar(string name) 
    { 
    
        _name = name;
        // Registration runs in the base constructor, before any subclass constructor body; a later
        // Name change does not re-register under the new name.
        DebugConsole.RegisterWatchVar(_name, this); 
    }
    
    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }
    
    public abstract object GetValue();
}

//Float watch
public class WatchFloat : WatchVar
{
    private float _value;
   
    public WatchFloat(string name) : base(name)
    {
        
    }
    
    public float Value
    {
        get { return _value; }
        set { _value = value; }
    }
    
    /// <summary>
    /// Boxes the float, so each call allocates a new object.
    /// </summary>
    public override object GetValue() { return _value; }
}

//Integer watch
public class WatchInt : WatchVar
{
    private int _value;
   
    public WatchInt(string name) : base(name)
    {
        
    }
    
    public int Value
    {
        get { return _value; }
        set { _value = value; }
    }
    
    public override object GetValue() { return _value; }
}


//Bool watch
public class WatchBool : WatchVar
{
    private bool _value;
   
    public WatchBool(string name) : base(name)
    {
        
    }
    
    public bool Value
    {
        get { return _value; }
        set { _value = value; }
    }
    
    public override object GetValue() { return _value; }
}
