/*
 * Extension helpers for HtmlTextWriter that queue attributes and then open an element, so the
 * queued attributes land on that tag. Most helpers skip attributes whose values are null or empty.
 * Callers must close the opened tag with RenderEndTag, except after RenderSelectOption, which
 * writes a complete option element.
 */
namespace Jalmerel.Federation.ServiceProvider.Extensions
{
	using System.Web;
	using System.Web.UI;

	public static class HtmlTextWriterExtensions
	{
		/// <summary>
		/// Adds the class attribute even when className is empty, unlike the other helpers.
		/// </summary>
		public static void RenderBeginTag(this HtmlTextWriter writer, string tagName, string className)
		{
			writer.AddAttribute("class", className);
			writer.RenderBeginTag(tagName);
		}
		public static void RenderLinkTagBegin(this HtmlTextWriter writer, string url, string className)
		{
			if (!string.IsNullOrEmpty(className))
			{
				writer.AddAttribute("class", className);
			}
			// href, like src below, is added even when the URL is empty.
			writer.AddAttribute("href", url);
			writer.RenderBeginTag("a");
		}
		public static void RenderImageTagBegin(this HtmlTextWriter writer, string url, string className, string altText)
		{
			if (!string.IsNullOrEmpty(className))
			{
				writer.AddAttribute("class", className);
			}
			if (!string.IsNullOrEmpty(altText))
			{
				writer.AddAttribute("alt", altText);
			}
			writer.AddAttribute("src", url);
			writer.RenderBeginTag("img");
		}

		public static void RenderSelectTagBegin(this HtmlTextWriter writer, string id, string name, string className)
		{
			if (!string.IsNullOrEmpty(className))
			{
				writer.AddAttribute("class", className);
			}
			if (!string.IsNullOrEmpty(id))
			{
				writer.AddAttribute("id", id);
			}
			if (!string.IsNullOrEmpty(name))
			{
				writer.AddAttribute("name", name);
			}
			writer.RenderBeginTag("select");
		}

		/// <summary>
		/// The value attribute is always written, and the text is followed by a newline inside the
		/// element before it is closed.
		/// </summary>
		public static void RenderSelectOption(this HtmlTextWriter writer, string value, string text, bool selected)
		{
			writer.AddAttribute("value", value);
			if (selected)
			{
				writer.AddAttribute("selected", "selected");
			}
			writer.RenderBeginTag("option");
			writer.WriteLine(text);
			writer.RenderEndTag();
		}

		/// <summary>
		/// Only non-empty values become attributes, so an empty val gives an input with no value
		/// attribute at all.
		/// </summary>
		public static void RenderInputTagBegin(this HtmlTextWriter writer, string id, string name, string val, string placeholder, string className)
		{
			if (!string.IsNullOrEmpty(id))
			{
				writer.AddAttribute("id", id);
			}
			if (!string.IsNullOrEmpty(name))
			{
				writer.AddAttribute("name", name);
			}
			if (!string.IsNullOrEmpty(val))
			{
				writer.AddAttribute("value", val);
			}
			if (!string.IsNullOrEmpty(placeholder))
			{
				writer.AddAttribute("placeholder", placeholder);
			}
			if (!string.IsNullOrEmpty(className))
			{
				writer.AddAttribute("class", className);
			}
			writer.RenderBeginTag("input");
		}
	}
}
