// The ad SDK's answer when a video has played.
public enum AdVedioPlayResult {
	VIDEO_PLAY_FINISH = 1
}
