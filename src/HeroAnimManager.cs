/*
 * Drives the hero's animators on the title scene. Start reads the saved hero version, picks its
 * run trigger and, for power-up or weak heroes, swaps in the stand sprite. The public methods set
 * animator bools, show the parameter panel and hand the move to the game scene to SuperManager.
 */
using UnityEngine;

public class HeroAnimManager : MonoBehaviour {

    //　Animation Trigger(keyValue)
    const string frameAnimTrg_NormalRun = "HeroNormalRun";
    const string frameAnimTrg_PowerRun  = "HeroPowerRun";
    const string frameAnimTrg_WeakRun   = "HeroWeakRun";

    Animator        heroTweenAnimator;
    public HeroScript.HeroVersion currentHeroVer;
    public SpriteRenderer           heroSpriteRender;
    public Sprite                   heroPStandSprite;
    public Sprite                   heroWStandSprite;
    public Animator                 heroFrameAnimator;
    public AnimationClip            tweenDiveClip;
    public AnimationClip            frameDiveClip;

    // Access
    public TitleSceneManager        titleMng;
    SuperManager                    superMng;

    void Start () {
        superMng = SingletonMonoBehaviour<SuperManager>.Instance;
        heroTweenAnimator   = GetComponent<Animator>();
        // Reads the version through titleMng, so titleMng and its save manager must be assigned
        // before Start. A normal hero keeps the renderer's current sprite.
        currentHeroVer      = titleMng.saveMng_Hero.LoadHeroVer();

        if(currentHeroVer == HeroScript.HeroVersion.NormalVer) {
            heroFrameAnimator.SetTrigger(frameAnimTrg_NormalRun);
        } else if(currentHeroVer == HeroScript.HeroVersion.PowerUpVer) {
            heroSpriteRender.sprite = heroPStandSprite;          //パワーアップver.用のスプライト画像に設定
            heroFrameAnimator.SetTrigger(frameAnimTrg_PowerRun);
        } else if(currentHeroVer == HeroScript.HeroVersion.WeakVer) {
            heroSpriteRender.sprite = heroWStandSprite;
            heroFrameAnimator.SetTrigger(frameAnimTrg_WeakRun);
        }
    }

    public void ChangeFrameAnimWithName(string AnimName) {
        // AnimName must name a bool parameter on heroFrameAnimator.
        heroFrameAnimator.SetBool(AnimName, true);
        titleMng.uiMng_title.heroPramPanel.gameObject.SetActive(true);
        SingletonMonoBehaviour<SuperManager>.Instance.ShowAdfuriBunner();
    }

    public void HeroDive() {
        // Dives only while the frame animator's Hero_Frame_Stand bool is set. The names of the two
        // clips double as the bool parameter names on each animator.
        if(heroFrameAnimator.GetBool("Hero_Frame_Stand") == true) {
            heroTweenAnimator.SetBool(tweenDiveClip.name, true);    
            heroFrameAnimator.SetBool(frameDiveClip.name, true);
        }
    }

    public void GoTOGameScene() {
        superMng.GoToGameScene();
    }

    public void ShowAdfuriInter() {
    }

	void Update () {
	}
}
