using UnityEngine;

/// <summary>
/// The stone rests in one of a row of states across the board; a push into the last state on the far
/// side wins the round for the pusher.
/// </summary>
public class StoneHandler : MonoBehaviour
{
    /// <summary>
    /// X position of each state from left to right; the middle one is the board centre.
    /// </summary>
    public float[] stateXPositions = { -3f, -1.5f, 0f, 1.5f, 3f };

    public GameObject leftPole;
    public GameObject rightPole;
    public GameObject restartSequenceHolder;

    int currentState;

    // Use this for initialization
    void Start()
    {
        currentState = stateXPositions.Length / 2;
        transform.position = new Vector3(stateXPositions[currentState], transform.position.y, transform.position.z);
    }

    /// <summary>
    /// True once the push has carried the stone into the next state away from the pushing pole; the
    /// stone then rests at that state's place.
    /// </summary>
    public bool CheckIfInNewState(bool trueForLeft_falseForRight)
    {
        int nextState = trueForLeft_falseForRight ? currentState + 1 : currentState - 1;
        if (nextState < 0 || nextState >= stateXPositions.Length)
        {
            return false;
        }

        bool reachedNextState = trueForLeft_falseForRight ? transform.position.x >= stateXPositions[nextState] : transform.position.x <= stateXPositions[nextState];
        if (!reachedNextState)
        {
            return false;
        }

        currentState = nextState;
        transform.position = new Vector3(stateXPositions[currentState], transform.position.y, transform.position.z);

        if (currentState == 0 || currentState == stateXPositions.Length - 1)
        {
            GameObject.FindGameObjectWithTag("ScoreBoardTag").GetComponent<ScoreBoard>().SetRoundWinner(trueForLeft_falseForRight);
            leftPole.GetComponent<MovePoles>().FreezePoles();
            rightPole.GetComponent<MovePoles>().FreezePoles();
            restartSequenceHolder.GetComponent<RestartSequence>().InitiateDeathSequence();
        }

        return true;
    }
}
