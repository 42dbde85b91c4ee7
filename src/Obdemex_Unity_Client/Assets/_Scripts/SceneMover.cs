/*
 * A scene can be left through the trigger or through the end of the exit cinematic, and both paths
 * reach MoveNextScene. That method blocks input, stores the player's facing and starts a fade-out.
 * Only when the fade finishes does LoadNextScene set the start-position index and load the named
 * scene. While b_isCinematicPlaying is true the trigger does nothing, and SkipEvent clears the
 * flag and leaves at once.
 */
using UnityEngine;

// 씬 출입구: StartPosSetter.StartPos[n]에 붙어 n번 시작위치 정보를 주고,
// 플레이어가 들어오면 다음 씬의 지정된 시작위치로 보낸다.
public class SceneMover : MonoBehaviour
{
    [System.Serializable]
    public struct PlayerPosData
    {
        [Tooltip("캐릭터가 나오는 위치")]
        public Transform StartPos;
        [Tooltip("캐릭터가 나온 후 입력불가 상태로 이동하는 위치")]
        public Transform TargetPos;
        [Tooltip("페이드인 사용 여부")]
        public bool b_UseFadeInOut;
        [Tooltip("왼쪽으로 점프해 나올 때 위치")]
        public Transform StartPosLeft;
        public Transform TargetPosLeft;
        [Tooltip("점프해서 나옴")]
        public bool b_UseJump;
        [Tooltip("위에서 떨어져 나옴")]
        public bool b_isMoveDowned;
    }

    public PlayerPosData PosData;

    [Header("이동할 씬")]
    public string str_NextSceneName;
    public int n_NextStartPos;

    public bool b_isCinematicPlaying;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // 들어와서 강제이동 중일 때(입력불가)는 나가지 않음
        if (LayerController.IsAttachedPlayerHit(collision.gameObject) && Singleton<PlayerBase>.Instance.b_CanGetInput && !b_isCinematicPlaying)
        {
            MoveNextScene();
        }
    }

    // 씬 나가는 연출 시작(true)과 끝(false), 끝나면 다음 씬으로
    public void RequestCinematicEnd(bool _isPlaying)
    {
        b_isCinematicPlaying = _isPlaying;
        if (!_isPlaying)
        {
            MoveNextScene();
        }
    }

    public void SkipEvent()
    {
        b_isCinematicPlaying = false;
        MoveNextScene();
    }

    public void MoveNextScene()
    {
        Singleton<PlayerBase>.Instance.BlockInPut();
        // This is the opposite of facing right: a player facing left stores true.
        StaticDataManager.b_JumpToLeft = !Singleton<PlayerBase>.Instance._Mover.b_isFacingRight;
        Singleton<FadeCanvas>.Instance.PlayFadeOut_UseFunc(LoadNextScene);
    }

    void LoadNextScene()
    {
        // The index is written before loadScene is called.
        Singleton<StaticDataManager>.Instance.n_StartPos = n_NextStartPos;
        SceneLoader.loadScene(str_NextSceneName);
    }
}
