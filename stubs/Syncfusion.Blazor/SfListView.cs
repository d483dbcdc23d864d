// Stand-in for the ListView of the Syncfusion.Blazor package (namespace Syncfusion.Blazor.Lists), which no
// registry here serves. It holds only the members the app uses: a list with an optional header and one item
// per DataSource element, drawn with the item template, or else with the property that the field settings name.
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Lists
{
    /// <summary>
    /// The part of a list that its child settings hand their values to, through a cascading value.
    /// </summary>
    public abstract class ListViewBase : ComponentBase
    {
        internal ListViewFieldSettings Fields;
        internal object Templates;

        internal void Refresh()
        {
            StateHasChanged();
        }
    }

    public class SfListView<TValue> : ListViewBase
    {
        [Parameter] public IEnumerable<TValue> DataSource { get; set; }
        [Parameter] public bool ShowHeader { get; set; }
        [Parameter] public string HeaderTitle { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<ListViewBase>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "IsFixed", true);
            builder.AddAttribute(3, "ChildContent", ChildContent);
            builder.CloseComponent();

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "e-listview " + CssClass);
            if (ShowHeader)
            {
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "e-list-header");
                builder.AddContent(8, HeaderTitle);
                builder.CloseElement();
            }
            builder.OpenElement(9, "ul");
            var template = (Templates as ListViewTemplates<TValue>)?.Template;
            foreach (var item in DataSource ?? new TValue[0])
            {
                builder.OpenElement(10, "li");
                builder.AddAttribute(11, "class", "e-list-item");
                builder.AddAttribute(12, "data-uid", Field(item, Fields?.Id));
                if (template != null)
                {
                    builder.AddContent(13, template(item));
                }
                else
                {
                    builder.AddContent(14, Field(item, Fields?.Text));
                }
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        private static object Field(TValue item, string name)
        {
            return name == null ? null : typeof(TValue).GetProperty(name)?.GetValue(item);
        }
    }

    /// <summary>
    /// Names the properties of an element that give an item its id and its text.
    /// </summary>
    public class ListViewFieldSettings : ComponentBase
    {
        [CascadingParameter] private ListViewBase Parent { get; set; }
        [Parameter] public string Id { get; set; }
        [Parameter] public string Text { get; set; }

        protected override void OnInitialized()
        {
            Parent.Fields = this;
            Parent.Refresh();
        }
    }

    /// <summary>
    /// Holds the template that draws each item.
    /// </summary>
    public class ListViewTemplates<TValue> : ComponentBase
    {
        [CascadingParameter] private ListViewBase Parent { get; set; }
        [Parameter] public RenderFragment<TValue> Template { get; set; }

        protected override void OnInitialized()
        {
            Parent.Templates = this;
            Parent.Refresh();
        }
    }
}
