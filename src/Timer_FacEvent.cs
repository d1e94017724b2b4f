/// <summary>
/// Parameterless void callback type; handlers receive no event data.
/// </summary>
public delegate void Timer_FacEvent();
