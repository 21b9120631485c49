/*
 * Loads the first stage from GameData at start, which relies on GameData's Awake having set
 * Instance already.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    [SerializeField] private StagesController stagesController;

    void Start()
    {
        stagesController.LoadStage(GameData.Instance.stagesData[0]);
    }

    void Update()
    {
    }
}
