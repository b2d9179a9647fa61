// Stand-in for 2D Toolkit's plain sprite.
public class tk2dSprite : tk2dBaseSprite
{
}
