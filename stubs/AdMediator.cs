// Stand-in for the AdMediator ad plug-in: there is no ad service here, so an interstitial is only
// printed.
public static class AdMediator
{
    public static void showInterstitial()
    {
        System.Console.WriteLine("AdMediator: interstitial shown");
    }
}
