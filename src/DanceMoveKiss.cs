/// <summary>
/// The kiss at the end of a stage, in place.
/// </summary>
public class DanceMoveKiss : DanceMove {
}
