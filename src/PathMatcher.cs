/// <summary>
/// Contract for deciding whether a path meets a condition.
/// </summary>
internal interface PathMatcher
{
    bool Matches(string path);
}
