/*
 * While Globals.started is set, computes a drunken sway angle and writes it to Globals.sideVal
 * every frame. The angle grows from the player's left-right input, from feedback of its own
 * previous value and from a slowly drifting random offset. Every 0.1 seconds after a 0.5 second
 * delay, a repeating call moves that offset 0.2 toward a target that is redrawn every 30 ticks.
 * Every 50 ticks, with the first after 40, the same call lowers Besauffaktor by 0.5 down to a
 * floor of 3, and at that floor the random influence drops to a quarter.
 */
using System;
using UnityEngine;

[Serializable]
public class Schwanken : MonoBehaviour
{
    private float randomizerKorrektur;

    private float Faktor;

    private float Besauffaktor;

    private float rotationSchwanker;

    private float rotationFigur;

    private float randomizer;

    private float schwankfaktor;

    private int randomizeCounterBase;

    private int randomizeCounter;

    private int besaufCounterBase;

    private int besaufCounter;

    private float distance;

    public Schwanken()
    {
        Besauffaktor = 10;
        schwankfaktor = 1;
        randomizeCounterBase = 30;
        randomizeCounter = 30;
        besaufCounterBase = 50;
        besaufCounter = 40;
    }

    public void Start()
    {
        InvokeRepeating("adjustSchwankValue", 0.5F, 0.1F);
    }

    public void Update()
    {
        setSchwankValue();
    }

    public virtual void setSchwankValue()
    {
        if (Globals.started)
        {
            float leftRightKomponente = Globals.inputVal;
            // As Besauffaktor falls, the tilt feeds back more strongly: a tilt of 5 adds 0.5 when
            // it is 10 and about 1.67 when it is 3.
            Faktor = (leftRightKomponente / 40) + (rotationFigur / Besauffaktor);
            rotationSchwanker = rotationSchwanker + (Time.deltaTime * 10 * (Faktor + (randomizerKorrektur * schwankfaktor)));
            rotationFigur = rotationSchwanker;
            Globals.sideVal = rotationSchwanker;
        }
    }

    public virtual void adjustSchwankValue()
    {
        if (Globals.started)
        {
            distance += 1;
            randomizeCounter--;
            if (randomizeCounter <= 0)
            {
                randomizeCounter = randomizeCounterBase;
                // The integer Range excludes 3, so the target is -2 to 2.
                randomizer = UnityEngine.Random.Range(-2, 3);
            }
            besaufCounter--;
            if (besaufCounter <= 0)
            {
                besaufCounter = besaufCounterBase;
                Besauffaktor -= 0.5F;
                if (Besauffaktor < 3)
                {
                    Besauffaktor = 3;
                    schwankfaktor = 0.25F;
                }
            }
            if (randomizerKorrektur < randomizer) randomizerKorrektur += 0.2F;
            if (randomizerKorrektur > randomizer) randomizerKorrektur -= 0.2F;
        }
    }
}
