using System;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class RewardedVideoADs : MonoBehaviour {
    public GameObject earnToWatch;
    private bool playAds;
    public GameObject gameOverScreen;
    public GameObject freeGift;

    public Vector2 scrollPosition = Vector2.zero;

    void Start () {
        Chartboost.cacheInterstitial(CBLocation.Default);
        Chartboost.cacheRewardedVideo(CBLocation.Default);

        if ( Chartboost.hasInterstitial( CBLocation.Default ) && GameController.control.gameOverCount%6 == 0)
            Chartboost.showInterstitial( CBLocation.Default );
        playAds = true;
    }

   void OnEnable() {
        Chartboost.didFailToRecordClick += didFailToRecordClick;
        Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
        Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
        Chartboost.didClickRewardedVideo += didClickRewardedVideo;
        Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
        Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
        Chartboost.didCacheInPlay += didCacheInPlay;
        Chartboost.didFailToLoadInPlay += didFailToLoadInPlay;
        Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
        Chartboost.willDisplayVideo += willDisplayVideo;
    }

    void Update () {
        if (GameController.control.gameOver && playAds && Chartboost.hasRewardedVideo( CBLocation.Default )) {
            playAds = false;
            if (UnityEngine.Random.Range(0, 2) == 1) {
                earnToWatch.SetActive (true);
            }
        }
    }

    public void EarnToWatch() {
        Chartboost.showRewardedVideo( CBLocation.Default );
        earnToWatch.SetActive (false);
    }

    void OnDisable() {
        Chartboost.didFailToRecordClick -= didFailToRecordClick;
        Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
        Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
        Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
        Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
        Chartboost.shouldDisplayRewardedVideo -= shouldDisplayRewardedVideo;
        Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
        Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
        Chartboost.didCacheInPlay -= didCacheInPlay;
        Chartboost.didFailToLoadInPlay -= didFailToLoadInPlay;
        Chartboost.didPauseClickForConfirmation -= didPauseClickForConfirmation;
        Chartboost.willDisplayVideo -= willDisplayVideo;
    }

    void didFailToRecordClick( CBLocation location, CBImpressionError error ) {
        Debug.Log( string.Format( "didFailToRecordClick: {0} at location: {1}", error, location ) );
    }

    void didFailToLoadRewardedVideo( CBLocation location, CBImpressionError error ) {
        Debug.Log( string.Format( "didFailToLoadRewardedVideo: {0} at location {1}", error, location ) );
    }

    void didDismissRewardedVideo( CBLocation location ) {
        Debug.Log( "didDismissRewardedVideo: " + location  );
    }

    void didCloseRewardedVideo( CBLocation location ) {
        Debug.Log( "didCloseRewardedVideo: " + location  );
    }

    void didClickRewardedVideo( CBLocation location ) {
        Debug.Log( "didClickRewardedVideo: " + location  );
    }

    void didCacheRewardedVideo( CBLocation location ) {
        Debug.Log( "didCacheRewardedVideo: " + location  );
    }

    bool shouldDisplayRewardedVideo( CBLocation location ) {
        Debug.Log( "shouldDisplayRewardedVideo: " + location  );
        return true;
    }

    void didCompleteRewardedVideo( CBLocation location, int reward ) {

        gameOverScreen.SetActive(false);
        GameObject effect = (GameObject)Instantiate(freeGift, freeGift.transform.position, Quaternion.identity);
        effect.GetComponent<GiftEffectForAds>().button = gameOverScreen;
    }

    void didDisplayRewardedVideo( CBLocation location ) {
        Debug.Log( "didDisplayRewardedVideo: " + location  );
    }

    void didCacheInPlay( CBLocation location ) {
        Debug.Log( "didCacheInPlay called: " + location );
    }

    void didFailToLoadInPlay( CBLocation location, CBImpressionError error ) {
        Debug.Log( string.Format( "didFailToLoadInPlay: {0} at location: {1}", error, location ) );
    }

    void didPauseClickForConfirmation() {
        Debug.Log( "didPauseClickForConfirmation called" );
    }
    

    void willDisplayVideo( CBLocation location ) { 
        Debug.Log( "willDisplayVideo: " + location );
    }
}
