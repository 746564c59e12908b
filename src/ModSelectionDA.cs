/*
 * Fills the academy results screen once, from saved progress. The quiz and driving percentages
 * drive their sliders and combine into a weighted overall score. That score can grant and save a
 * licence, which then sets which status label is shown and which analytics events are logged.
 */
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 1591

public class ModSelectionDA : MonoBehaviour
{
    public UISlider driveTestProgress;
    public UISlider quizProgress;
    public UISlider overallProgress;

    public UILabel driverNameLabel;     

    public UILabelDynamic youlostlicence;
    public UILabelDynamic yougotlicence;

    void Start ()
    {
		AppEngineUtility.logEvent("Racing Academy");
        int licence		= PlayerPrefsWrapper.GetInt(RaceResults.LicenseValidKey, 0);
        int unlicensed	= PlayerPrefsWrapper.GetInt(RaceResults.LicenseInvalidKey, 0);

        // Stored as whole percentages from 0 to 100, so dividing by 100 gives the slider range; 75
        // becomes 0.75.
        float quizPercent = PlayerPrefsWrapper.GetInt("Quiz_Percentage", 0);
        quizProgress.sliderValue = quizPercent/100.0f;

        float drivingPercent = PlayerPrefsWrapper.GetInt("DriveAcademy_Percentage", 0);
        driveTestProgress.sliderValue =  drivingPercent/100.0f;

        
        // Driving counts for 70%. For example, quiz 80 and driving 100 give 24 + 70 = 94.
        var overallPercent = quizPercent*0.3f + drivingPercent*0.7f;
        
        
        // Capping at 90 keeps the score under the 92 grant threshold, so an invalid flag blocks a
        // new licence.
        if (unlicensed == 1 && overallPercent > 90.0f)  // If you cannot take a test..
            overallPercent = 90.0f;                     // stay at 90% completion..

        if (overallPercent > 92.0f)
        {
            // The flag is only ever set to 1 here, never cleared, so a saved licence persists even
            // if the score is lower.
            licence = 1;  
            PlayerPrefsWrapper.SetInt(RaceResults.LicenseValidKey, licence);
    		AppEngineUtility.logEvent("Got License");
        }
        
        overallProgress.sliderValue =  overallPercent/100.0f;
        driverNameLabel.text = PlayerPrefsWrapper.GetString("playerName", "unknown");

        // When licensed, the invalid flag selects which label appears; with no licence, neither
        // label appears.
        yougotlicence.gameObject.SetActiveRecursively(licence == 1 && unlicensed == 0);
        youlostlicence.gameObject.SetActiveRecursively(licence == 1 && unlicensed == 1);
        
        var scoreParams = new Dictionary<string,string> { { "Driving Test Score", drivingPercent.ToString() }, { "License Score", overallPercent.ToString() } };  
        
        // This runs after the licence key may have been written above.
        RaceResults.RefreshLicence();
		Prime31.FlurryAnalytics.logEvent("Racing Academy");
		Prime31.FlurryAnalytics.logEvent("Racing Academy Score", scoreParams);  
        if ( licence == 1)
			Prime31.FlurryAnalytics.logEvent("Got License");
    }

    void Update()
    {
    }
}
