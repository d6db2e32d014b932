/*
 * Shows the daily bonus board once per app run and pays the claim. Start computes the streak day
 * from saved data and today's date into the static iBonusDays, which the day panels also read.
 * ClaimBonus pays 50 plus 50 per streak day; the ad path pays double after a successful ad. Both
 * paths save the day and hide the object.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;

public class DailyBonus : MonoBehaviour 
{
	private PlayerPrefsData playerPrefsData;
	private GameObject bonusBoard;
	
	/// <summary>
	/// Shared with DailyBonusPanel; stays 0 until Start computes it.
	/// </summary>
	public static int iBonusDays = 0;
	/// <summary>
	/// Static, so after the first Start later scene loads skip the check and the board stays
	/// hidden.
	/// </summary>
	private static bool bBonusChecked = false;
    //新增：看广告领取额外奖励
    private DateTime currentDate = DateTime.Today; //today's date w/o time
    public GameObject ClaimDoubleBtn;
    private string[] AdNames = new string[] {
                    "sign_game"
            };

    private void OnEnable()
    {
        IsAdready();
    }

    private void IsAdready()
    {
        // The double-reward button appears only if an ad is ready at the moment the object is
        // enabled.
        ClaimDoubleBtn.gameObject.SetActive(MonoSingleton<ADManager>.Instance.IsAdReady(AdNames[0]));

    }
    //播放广告
    private void OpenAd()
    {
        MonoSingleton<ADManager>.Instance.OpenAd(AdNames[0], (result) =>
        {
            if (result)
            {
                playerPrefsData.IncrementTotalMoney((iBonusDays * 50 + 50) * 2);
                playerPrefsData.SetBonusDays(iBonusDays, currentDate.Year, currentDate.Month, currentDate.Day);
                gameObject.SetActive(false);
            }
            else
            {
            }
        });
    }
	private void Start()
	{
		playerPrefsData = GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();
		bonusBoard = transform.GetChild(0).gameObject;
		bonusBoard.SetActive(false);
		
		if (!bBonusChecked)
		{
			int previousBonusDay = playerPrefsData.GetBonusDays();
			iBonusDays = playerPrefsData.CalculateBonusDays(currentDate.Year, currentDate.Month, currentDate.Day);
            if (iBonusDays >= 0)
            {
                // The board appears when the streak day changed, or when it is 1 both before and
                // after; a negative result keeps it hidden.
                if (iBonusDays != previousBonusDay || (iBonusDays == previousBonusDay && iBonusDays == 1))
                {
                    bonusBoard.SetActive(true);
                }
            }
			
			
			bBonusChecked = true;
		}
		
	}
	
	private void Update()
	{
		
	}
	
	public void ClaimBonusDouble()
	{
        
        // The reward is paid and the board hidden in the ad callback, so a failed ad leaves the
        // board up.
        OpenAd();
    }
	
	public void ClaimBonus()
	{
		// Day 0 pays 50 and day 3 pays 200.
		playerPrefsData.IncrementTotalMoney(iBonusDays * 50 + 50);
		playerPrefsData.SetBonusDays(iBonusDays, currentDate.Year, currentDate.Month, currentDate.Day);
		
		gameObject.SetActive(false);
	}
}
