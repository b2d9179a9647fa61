// Stand-in for 2D Toolkit's nine-sliced sprite (the buttons' backgrounds).
public class tk2dSlicedSprite : tk2dBaseSprite
{
}
