/// <summary>
/// The hover direction that DetailMode_Graphic_Hover offers in the inspector; nothing reads it.
/// </summary>
public enum HoverDirectionEnum
{
}
