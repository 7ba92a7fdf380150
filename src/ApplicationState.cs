/// <summary>
/// Application states the start-up code can be in; login is the only one defined.
/// </summary>
public enum ApplicationState
{
	AS_Login
}
