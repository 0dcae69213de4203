/*
 * Gives Korean text for the grid's no-data message and its column context menu items. Every other
 * string id falls back to the Telerik base provider.
 */
using Telerik.WinControls.UI.Localization;

namespace IxnoRia.Common
{
    /// <summary>
    /// 그리드뷰 문구 (한글)
    /// </summary>
    public class GridViewLocalization : RadGridLocalizationProvider
    {
        public override string GetLocalizedString(string id)
        {
            switch (id)
            {
                case RadGridStringId.NoDataText: return "데이터가 없습니다.";
                case RadGridStringId.CopyMenuItem: return "복사";
                case RadGridStringId.SortAscendingMenuItem: return "오름차순 정렬";
                case RadGridStringId.SortDescendingMenuItem: return "내림차순 정렬";
                case RadGridStringId.ClearSortingMenuItem: return "정렬 해제";
                case RadGridStringId.ColumnChooserMenuItem: return "컬럼 선택";
                case RadGridStringId.HideMenuItem: return "컬럼 숨기기";
                case RadGridStringId.ConditionalFormattingMenuItem: return "포멧 조건";
                case RadGridStringId.BestFitMenuItem: return "컬럼 크기 맞춤";
                // Ids not listed here keep the base provider's text, so they show in its default
                // language.
                default: return base.GetLocalizedString(id);
            }
        }
    }
}
