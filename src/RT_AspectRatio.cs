/// <summary>
/// The aspect ratio of the pass-1 render texture that CYBERO_CardboardRenderingRes computes.
/// </summary>
public enum RT_AspectRatio
{
    Square,
    DINA,
    GoldenRatio,
    Double,
    FourToThree
}
