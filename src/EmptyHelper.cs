/// <summary>
/// Declares no members or behaviour.
/// </summary>
internal class EmptyHelper {
}
