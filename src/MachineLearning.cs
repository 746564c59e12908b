/// <summary>
/// Concrete subclass of BaseMachineLearning adding only a parameterless constructor, nothing else.
/// </summary>
public class MachineLearning : BaseMachineLearning {
	public MachineLearning() : base() {}
}
