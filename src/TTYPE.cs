/// <summary>
/// The kind of account a player logs in with: qc for any platform without its own kind.
/// </summary>
public enum TTYPE
{
	qc,
	QQ,
	WB,
	WX
}
