/// <summary>
/// The mirror of DanceMoveSpinRight: one tile left over one beat.
/// </summary>
public class DanceMoveSpinLeft : DanceMoveSpinRight {
	public DanceMoveSpinLeft() {
		keyToActivate = "left";
		direction = -1;
	}
}
