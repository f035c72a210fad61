/// <summary>
/// Holds one text string for each of ten language-coded fields.
/// </summary>
public struct TNotice
{
	public string EN;

	public string KR;

	public string JA;

	public string CH;

	public string DE;

	public string FR;

	public string PT;

	public string RU;

	public string ES;

	public string ID;
}
