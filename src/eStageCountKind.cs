/// <summary>
/// Stage counts; the value is the number of the last stage.
/// </summary>
public enum eStageCountKind
{
	eStage_CountKind_30 = 30
}
