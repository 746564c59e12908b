/// <summary>
/// Blend data that implementers return for a named control parameter.
/// </summary>
public struct BlendInfo{
	public int weight;
	public float time;
	public int index;
}

public interface AnimationInfo {
	BlendInfo GetBlendInfo(string control_param);
}
