namespace com.sellebex
{
    /// <summary>
    /// Identifiers passed to Google Play Games Services to unlock achievements and post leaderboard
    /// scores. Each value must match the ID registered for the game or the call reaches nothing.
    /// </summary>
    public static class takoyaki
    {
        //도전 과제 명예의 전당 
         public const string _AdvertiseKing = "YOUR_ACHIEVEMENT_ID_ADVERTISE_KING";//광고왕
         /// <summary>
         /// The misspelled name stands as is; renaming it means updating every caller.
         /// </summary>
         public const string _UseFristItem = "YOUR_ACHIEVEMENT_ID_USE_FIRST_ITEM";//처음 아이템 사용
         public const string _ClearStageLevel60 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_60";//60 스테이지 클리어하기
         /// <summary>
         /// Leaderboard ID, not an achievement, so it goes to score reporting instead of unlocks.
         /// </summary>
         public const string _Leaderboard_EndlessRanking = "YOUR_LEADERBOARD_ID_ENDLESS_RANKING";//래더보드용  리더보드 무한탈출 랭킹
         public const string _UseItemCount_3 = "YOUR_ACHIEVEMENT_ID_USE_ITEM_COUNT_3";//아이템 사용 3개 사용했을때
         public const string _TicketKing = "YOUR_ACHIEVEMENT_ID_TICKET_KING";//티켓왕
         public const string _BreakFirstBubble = "YOUR_ACHIEVEMENT_ID_BREAK_FIRST_BUBBLE";//첫 비눗방울 터트리기
         public const string _ClearStageLevel40 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_40";//40 스테이지 클리어하기
         public const string _ClearStageLevel110 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_110";//110 스테이지 클리어하기
         public const string _ClearStageLevel30 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_30";//30 스테이지 클리어하기
         public const string _ClearStageLevel90 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_90";//90 스테이지 클리어하기
         public const string _HaveStarAmout_200 = "YOUR_ACHIEVEMENT_ID_HAVE_STAR_200";//별 200개 보유
         /// <summary>
         /// Stage milestone entries are listed out of order, so no code should rely on their
         /// position.
         /// </summary>
         public const string _ClearStageLevel3 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_3";//3 스테이지 클리어하기
         public const string _ClearStageLevel20 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_20";//20 스테이지 클리어하기
         public const string _LeaderBoardStageCount = "YOUR_LEADERBOARD_ID_STAGE_COUNT";//리더보드용  리더보드 스테이지 카운트
         public const string _FirstRangking = "YOUR_ACHIEVEMENT_ID_FIRST_RANKING";//처음 랭킹에 보일때
         public const string _ClearStageLevel9 = "YOUR_ACHIEVEMENT_ID_CLEAR_STAGE_9";//9 스테이지 클리어하기
    }
}//namespace com.sellebex
