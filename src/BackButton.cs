/*
 * Keeps a stack of back handlers and turns the Escape key into back navigation on the topmost one.
 * Update accepts Escape only when canPress is set and no cooldown timer is running, then calls
 * Back, which runs the top handler and pops it unless its string form contains "Menu". canPress
 * stays false until Done is called with handlers present, or until Back finds the stack empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackButton : MonoBehaviour
{
    public Stack<OnBack> listenners;

    public static BackButton Instance { get; set; }

    float timer = 0.0f;

    public bool canPress = true;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;

            listenners = new Stack<OnBack>();
        }
    }

    public void Back(bool isByKeyPressed = false)
    {
        if (listenners.Count > 0)
        {
            if (isByKeyPressed)
            {
                listenners.Peek().OnBack();
            }

            if (!listenners.Peek().ToString().Contains("Menu"))
            {
                listenners.Pop();
            }          
        }
        else
        {
            canPress = true;
        }
    }

    public void SetUp(OnBack listenner)
    {
        if(listenners.Contains(listenner))
        {
            return;
        }
        StartCoroutine(Set(listenner));
    }

    IEnumerator Set(OnBack listenner)
    {
        // Contains is checked again at this delayed push, so the same listener set up twice within
        // one frame is pushed once.
        yield return null;
        if (!listenners.Contains(listenner))
        {
            listenners.Push(listenner);
        }
    }

    public void Done()
    {
        if (listenners.Count > 0)
        {
            canPress = true;
        }
    }

    private void Update()
    {
        if(timer > 0.0f)
        {
            timer -= Time.deltaTime;
        }
        else if (listenners.Count > 0 && canPress && Input.GetKeyDown("escape"))
        {
            canPress = false;
            // Handlers whose string form contains "Game" get a 1.5 s cooldown before the next
            // Escape is read; all others get 0.4 s.
            if (listenners.Peek().ToString().Contains("Game"))
            {
                timer = 1.5f;
            }
            else
            {
                timer = 0.4f;
            }
          
            Back(true);
        }
    }

   
}
