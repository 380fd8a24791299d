/*
 * Runs a 40-question quiz from a list of question prefabs. Each question is picked at random,
 * instantiated under the container and tracked in previousQuestion so the next step can destroy
 * it, then removed from the list so it cannot repeat. OnClickedNextButton scores the answer and
 * opens the feedback window, whose OK handler shows the next question, while OnClickSkipButton
 * advances without scoring. The score is mirrored to PlayerPrefs, and after question 40 the final
 * screen reports pass or fail.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class QuestionerPanel : MonoBehaviour {
    public GameObject questionContainer;
    public List<GameObject> questions = new List<GameObject>();
    /// <summary>
    /// Index of the shown question in the questions list, kept so that question can be removed once
    /// it is answered or skipped.
    /// </summary>
    private int questionIndex;
    GameObject previousQuestion;
    public GameObject esuranceWindow;
    GameObject answer;
    public Text ensuranceText;
    GameObject firstOption;
    GameObject secondOption;
    GameObject thirdOption;
    GameObject fourthOption;
    /// <summary>
    /// Counts the questions shown so far and is 1 while the first is on screen; both the header
    /// text and the 40-question end read it.
    /// </summary>
    private int currentQuestionNumber;
    public Text currentQuestionText;
    public static int currentScore;
    public Text currentScoreText;
   
    public GameObject finalscreenQuestioner;
    public Text scoreTextonfinalquestioner;
    void Start () {

        currentQuestionNumber = 0;
        currentScore = 0;
        PlayerPrefs.SetInt("Score", currentScore);
        currentScoreText.GetComponent<Text>().text = currentScore.ToString();
        // Random.Range with int arguments excludes the maximum, so questionIndex is always valid while
        // the list is not empty.
        questionIndex = UnityEngine.Random.Range(0,questions.Count);
        GameObject currentQuestion=Instantiate(questions[questionIndex].gameObject);
        currentQuestion.transform.SetParent(questionContainer.transform,false);
        previousQuestion = currentQuestion;
        currentQuestionNumber++;
        currentQuestionText.GetComponent<Text>().text = "Question " + currentQuestionNumber + " of 40";   
      
	}
    // Update is called once per frame
	void Update () 
    {	
	}
    public void OnClickedNextButton()
    {
        Debug.Log("this one" + questionIndex);
        // Uses the implicit bool of a Unity object, which is true when any object tagged answer
        // exists; that result is the verdict when the object has no Toggle.
        bool condition = GameObject.FindGameObjectWithTag("answer");
          questions.RemoveAt(questionIndex);
          // Destroy takes effect only after the current update, so the lookup below still finds
          // the answer inside the question being removed.
          Destroy(previousQuestion.gameObject);
          answer = GameObject.FindGameObjectWithTag("answer");
          if (answer != null && answer.GetComponent<Toggle>()!=null)
          {
              // When the tagged object has a Toggle, that Toggle decides, and a switched-on state
              // counts as correct.
              condition = answer.GetComponent<Toggle>().isOn;
          }
          if (condition)
          {
              ensuranceText.GetComponent<Text>().text = "Correct Answer!";
              currentScore++;
              PlayerPrefs.SetInt("Score", currentScore);
              currentScoreText.GetComponent<Text>().text = currentScore.ToString();
          }
          else
          {
              ensuranceText.GetComponent<Text>().text = "Wrong Answer! The Correct ans is  " + answer.transform.GetChild(1).GetComponent<Text>().text;
              // A wrong answer subtracts a point, so the score can drop below zero, and a full run
              // ends between -40 and 40.
              currentScore--;
              PlayerPrefs.SetInt("Score", currentScore);
              currentScoreText.GetComponent<Text>().text = currentScore.ToString();
          }
          // A count above 39 means question 40 was submitted and scored: the final screen shows
          // instead of the feedback window.
          if (currentQuestionNumber > 39)
          {
              finalscreenQuestioner.SetActive(true);
              if (currentScore > 15)
              {
                   // Progress only moves from 1 to 2, so a player who is already further along
                   // keeps their stage.
                   if(PlayerPrefs.GetInt("Progress")==1)
                   {
                   PlayerPrefs.SetInt("Progress", 2);
                  }

                 // Child 3 of the final screen holds the button that is enabled only on a pass.
                 finalscreenQuestioner.transform.GetChild(3).GetComponent<Button>().interactable  = true;
                 scoreTextonfinalquestioner.GetComponent<Text>().text = "Congratulations you have passed the test you got " + PlayerPrefs.GetInt("Score").ToString()+"/40";
                  
               }
               else
                  {
                    scoreTextonfinalquestioner.GetComponent<Text>().text = "Sorry you have failed the test you got "+PlayerPrefs.GetInt("Score").ToString()+"/40";
                  }
          }
          else
          {
              esuranceWindow.SetActive(true);
          }
    }
    public void OnClickedOKButton()
    {
        esuranceWindow.SetActive(false);    
        // Picks from the list after the answered question has been removed, so each question
        // appears at most once per run.
        questionIndex = UnityEngine.Random.Range(0, questions.Count);
        GameObject currentQuestion = Instantiate(questions[questionIndex].gameObject);
        currentQuestion.transform.SetParent(questionContainer.transform,false);
        previousQuestion = currentQuestion;
        // For example, after question 5 is answered this makes the count 6, and the header reads
        // Question 6 of 40.
        currentQuestionNumber++;
        currentQuestionText.GetComponent<Text>().text = "Question " + currentQuestionNumber + " of 40";
        Debug.Log(PlayerPrefs.GetInt("Score"));

    }
    public void OnClickSkipButton()
    {
        // Skipping the fortieth question ends the quiz the same way as answering it, but leaves
        // the score unchanged.
        if(currentQuestionNumber>39)
        {
              questions.RemoveAt(questionIndex);
              Destroy(previousQuestion.gameObject);
              finalscreenQuestioner.SetActive(true);
              // The same pass mark as OnClickedNextButton: 16 or more.
              if (currentScore > 15)
              {
                  if (PlayerPrefs.GetInt("Progress") == 1)
                  {
                      PlayerPrefs.SetInt("Progress", 2);
                  }

                  finalscreenQuestioner.transform.GetChild(3).GetComponent<Button>().interactable = true;
                  scoreTextonfinalquestioner.GetComponent<Text>().text = "Congratulations you have passed the test you got " + PlayerPrefs.GetInt("Score").ToString() + "/40";

              }
              else
              {
                  scoreTextonfinalquestioner.GetComponent<Text>().text = "Sorry you have failed the test you got " + PlayerPrefs.GetInt("Score").ToString() + "/40";
              }
        }
        else
        {
             // A skip removes the question without scoring and shows the next one directly, with
             // no feedback window.
             questions.RemoveAt(questionIndex);
             Destroy(previousQuestion.gameObject);
             questionIndex = UnityEngine.Random.Range(0, questions.Count);
             Debug.Log(questionIndex);
             GameObject currentQuestion = Instantiate(questions[questionIndex].gameObject);
             currentQuestion.transform.SetParent(questionContainer.transform, false);
             previousQuestion = currentQuestion;
             currentQuestionNumber++;
             currentQuestionText.GetComponent<Text>().text = "Question " + currentQuestionNumber + " of 40";
        }
    }
}
