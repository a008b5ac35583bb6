using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class RandomizeDecor : MonoBehaviour
{
    private void Start()
    {
        int chance = Random.Range(0, 101);
        if (chance > 75)
        {
            gameObject.SetActive(false);
        }
        else
        {
            Vector3 position = transform.localPosition;
            position.x += Random.Range(-2, 2);
            position.y += Random.Range(-3, 3);
            transform.localPosition = position;
        }
    }
}
