/// <summary>
/// Re-exposes the inherited static instance, returning exactly BaseCheckpointManager.instance
/// through this type.
/// </summary>
public class CheckpointManager : BaseCheckpointManager {
	public new static BaseCheckpointManager instance {
		get {
			return BaseCheckpointManager.instance;
		}
	}
}
