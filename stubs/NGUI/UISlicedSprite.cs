// Stand-in for NGUI 2 (UISlicedSprite): a nine-sliced sprite; only its widget state is used.
public class UISlicedSprite : UISprite
{
}
