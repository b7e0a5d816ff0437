//房间用户子命令(请求)；109 换桌由 RoomView 直接发送
public enum CMD_GR_USER_SUB : ushort
{
	SUB_GR_USER_SIT_REQ = 1,		//坐下请求
	SUB_GR_USER_STANDUP = 3,		//起立请求
	SUB_GR_USER_LEFT_GAME_REQ = 4,	//离开游戏
}
