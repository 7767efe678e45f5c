/// <summary>
/// A single callback, with no arguments, raised when the line teaser finishes.
/// </summary>
public interface ILineTeaserFinishedListener {

	void OnLineTeaserFinished();
}
