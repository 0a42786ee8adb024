/// <summary>
/// A callback without arguments, handed on to be fired when a step is done.
/// </summary>
public delegate void GenericCallback();
