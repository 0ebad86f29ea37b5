public enum ECEventStatus
{
	Stay,//待機
	Start,//開始
	Executing,
	Complete,//完了
	CompleteHidden,//完了して終了
}
