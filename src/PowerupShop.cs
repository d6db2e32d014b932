/*
 * Pre-run powerup shop that pauses the game while open and sells a 2x boost or a coin magnet for
 * saved money, or grants one free after an ad. Start reads the money, disables buttons the player
 * can't afford, and closes at once (resuming time) if neither is affordable. Free powerups flagged
 * in prefs are applied once and then cleared. OnEnable checks ad readiness and randomly shows one
 * free button; freePowerup records which, so video_success grants the matching item and closes the
 * shop. The magnet is kept as a flag read through GetMagnetStatus, while the boost is applied
 * straight to the Player's VehicleController.
 */
using UnityEngine;

public class PowerupShop : MonoBehaviour
{
	private PlayerPrefsData playerPrefsData;
	
	public GameObject powerupMenu;

	public UIButton buyBoost;
	public UIButton buyMagnet;
	public UILabel txtMoney;
	private int money;
	private bool bCoinMagnet;
	private int boostCost = 500;
	private int magnetCost = 200;
    public GameObject FreeBoostBtn;
    public GameObject FreeMagnetBtn;
    private string[] AdNames = { "dj_mfzs" };
    void OnEnable()
    {
        IsAdready();
    }
    void IsAdready()
	{
		if (MonoSingleton<ADManager>.Instance.IsAdReady(AdNames[0]))
		{
			check_success();
		}
		else
		{
            check_fail();
		}
	}

	void OpenAd()
	{
		// Only a true result from the ad grants the reward and closes the shop; otherwise the shop
		// stays open and paused.
		MonoSingleton<ADManager>.Instance.OpenAd(AdNames[0], delegate (bool result)
		{
			if (result)
			{
                video_success();
			}
		});
	}
    int freePowerup;
	void check_success()
	{
		Debug.Log("home_mfzs_check_success");
		// The integer Random.Range excludes the upper bound, so the value is 0 (boost) or 1
		// (magnet) with equal chance.
		freePowerup = Random.Range(0, 2);

		if (freePowerup == 0)
		{
			FreeBoostBtn.gameObject.SetActive(true);
			FreeMagnetBtn.gameObject.SetActive(false);
		}
		else
		{
			FreeMagnetBtn.gameObject.SetActive(true);
			FreeBoostBtn.gameObject.SetActive(false);
		}
	}

	void check_fail()
	{
		FreeBoostBtn.gameObject.SetActive(false);
		FreeMagnetBtn.gameObject.SetActive(false);
	}

	void video_success()
	{

		if (freePowerup == 0)
		{
            FreeBoostBtnSucceCallBack();
        }
        else
		{
			FreeMagnetBtnSucceCallBack();
		}
		CloseShop();
	}


	void Start ()
	{
        Time.timeScale = 1.0f;
        playerPrefsData = GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();
		powerupMenu.SetActive(true);
        // Time stays frozen until CloseShop or the unaffordable case below sets it back to 1.
        Time.timeScale = 0.0f;
        money = playerPrefsData.GetTotalMoney();
		txtMoney.text = money.ToString();
		
		// With 300 money the boost (500) is unaffordable but the magnet (200) is not, so the
		// second branch disables only the boost; with 150 both are disabled and the shop closes.
		if(money < boostCost && money < magnetCost)
		{
			buyBoost.isEnabled = false;
			buyMagnet.isEnabled = false;
			Time.timeScale = 1.0f;
			powerupMenu.SetActive(false);
		}
		else if(money < boostCost)
		{
			buyBoost.isEnabled = false;	
		}
		else if(money < magnetCost)
		{
			buyMagnet.isEnabled = false;	
		}
		
		// Each free powerup flag is consumed: it is applied and then set false in prefs so it does
		// not carry over to the next run.
		if(playerPrefsData.GetFreePowerBoostStatus())
		{
			GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleController>().BoostMultiplier(2);
			buyBoost.isEnabled = false;	
			playerPrefsData.SetFreePowerBoostStatus(false);
		}
		if(playerPrefsData.GetFreePowerMagnetStatus())
		{
			bCoinMagnet = true;
			buyMagnet.isEnabled = false;	
			playerPrefsData.SetFreePowerMagnetStatus(false);
		}
	}
	
	
	
	
	void Update ()
	{
	}
	
	public void SetBoost2xMultiplier()
	{
		if(money >= boostCost)
		{
			GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleController>().BoostMultiplier(2);
			money -= boostCost;
			// The local money and the saved total are both reduced so that the label and the prefs
			// stay in step.
			playerPrefsData.IncrementTotalMoney(-boostCost);
			txtMoney.text = money.ToString();
			buyBoost.isEnabled = false;	
		}
	}
	
	public void SetCoinMagnet()
	{
		if(money >= magnetCost)
		{
			bCoinMagnet = true;
			money -= magnetCost;
			playerPrefsData.IncrementTotalMoney(-magnetCost);
			txtMoney.text = money.ToString();
			buyMagnet.isEnabled = false;	
		}
	}
    public void FreeDJBtn()
    {
        OpenAd();
    }
    public void FreeMagnetBtnSucceCallBack()
    {
        bCoinMagnet = true;
    }

    public void FreeBoostBtnSucceCallBack()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleController>().BoostMultiplier(2);
    }

    public void CloseShop()
	{
        Time.timeScale = 1.0f;
        powerupMenu.SetActive(false);
		
	}
	
	public bool GetMagnetStatus()
	{
		return bCoinMagnet;	
	}
	
}
