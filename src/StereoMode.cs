/// <summary>
/// How CYBERO_StereoRig builds the head rig.
/// </summary>
public enum StereoMode
{
    Mono,
    Stereo
}
