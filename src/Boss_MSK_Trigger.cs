/*
 * Starts and ends a boss fight from a one-shot trigger area. Entering it activates the boss and
 * the backway object, hides the trigger, raises the virtual camera's priority and switches music.
 * OnBossDeath and OnExit undo that. Death also unlocks a diary entry, clears the inherited
 * activeListIndex's oneTime flag and saves.
 */
using UnityEngine;
using Cinemachine;

public class Boss_MSK_Trigger : OnceTrigger
{
    public GameObject boss_msk;
    public GameObject backway;

    public int activeDiaryIndex;

    public CinemachineVirtualCamera virtualCamera;

    public int musicIndex;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            boss_msk.SetActive(true);
            backway.SetActive(true);
            gameObject.SetActive(false);
            // The higher-priority Cinemachine virtual camera takes the view, so 11 here and 9 on
            // exit switch cameras.
            virtualCamera.Priority = 11;
            UIManager.instance.bossHpArea.SetActive(true);
            GameManager.instance.music_sound.ChangeMusic(musicIndex);
        }
    }

    public void OnBossDeath()
    {
        backway.SetActive(false);
        UIManager.instance.diary.ActiveOneDiary(activeDiaryIndex);
        GameManager.instance.oneTime[activeListIndex] = false;
        GameManager.instance.saveAndLoad.SaveByJson_Int(97);
        UIManager.instance.bossHpArea.SetActive(false);
        virtualCamera.Priority = 9;
        GameManager.instance.music_sound.ReturnMusic();
    }

    public void OnExit()
    {
        boss_msk.SetActive(false);
        backway.SetActive(false);
        // OnExit re-enables the trigger so the fight can start again, while OnBossDeath leaves it
        // off.
        gameObject.SetActive(true);
        virtualCamera.Priority = 9;
        UIManager.instance.bossHpArea.SetActive(false);
        GameManager.instance.music_sound.ReturnMusic();
    }

}
