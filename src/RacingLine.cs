/// <summary>
/// Concrete subclass of BaseRacingLine adding only a parameterless constructor, nothing else.
/// </summary>
public class RacingLine : BaseRacingLine {
	public RacingLine() : base() {}
}
