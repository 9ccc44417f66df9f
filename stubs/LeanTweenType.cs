// Stand-in for LeanTween's LeanTweenType: the eases the game uses (linear is the default).
public enum LeanTweenType { linear, easeInOutCubic, easeOutSine }
