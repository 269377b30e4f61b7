/*
 * Switches the application's theme and language at run time by swapping merged resource
 * dictionaries in the application resources. SetOSTheme loads the Themes/Default.*.xaml dictionary
 * that matches what ThemeInfo reports and puts it where the previous theme dictionary sat. The
 * Language setter does the same for ten Localization dictionaries and then raises LanguageChanged
 * so windows can refresh. Static state is shared across these members: CurrentTheme records the
 * last applied theme, and IsMainWindowLoaded stays false until CompleteWindowLoad is called, so
 * system style changes are ignored until then.
 */
using System;
using UNotepad.ToolKit;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Win32;

namespace UNotepad
{
	public partial class App : Application
	{
		/// <summary>
		/// Static gate for the visual style handler; stays false until CompleteWindowLoad sets it.
		/// </summary>
		private static bool IsMainWindowLoaded { get; set; }
		/// <summary>
		/// Theme last applied by SetOSTheme; the preference handler compares against it to skip
		/// reloading when the style has not actually changed.
		/// </summary>
		private static SysTheme CurrentTheme = SysTheme.Classic;
		private static List<CultureInfo> LanguagesList = [];
		/// <summary>
		/// Returns the backing list object itself, so callers see the entries the constructor adds.
		/// </summary>
		public static List<CultureInfo> Languages { get { return LanguagesList; } }

		public App()
		{
			SystemEvents.UserPreferenceChanged += SystemEvents_UserPreferenceChanged;
			LanguageChanged += App_LanguageChanged;

			// The list is static, so it is cleared before adding and holds exactly these two
			// cultures after each construction.
			LanguagesList.Clear();
			LanguagesList.Add(new CultureInfo("en-US"));
			LanguagesList.Add(new CultureInfo("ru-RU"));
		}

		public static void SetOSTheme()
		{
			ResourceDictionary? dictionaryValue = null;
			ResourceDictionary? dictionaryToRemove = null;

			switch (ThemeInfo.GetCurrentTheme())
			{
				case SysTheme.Classic:
					dictionaryValue = new ResourceDictionary() { Source = new($"Themes/Default.Classic.xaml", UriKind.Relative) };
					CurrentTheme = SysTheme.Classic;
					break;
				case SysTheme.Aero:
					dictionaryValue = new ResourceDictionary() { Source = new($"Themes/Default.Aero.xaml", UriKind.Relative) };
					CurrentTheme = SysTheme.Aero;
					break;
				case SysTheme.Aero2:
					dictionaryValue = new ResourceDictionary() { Source = new($"Themes/Default.Aero2.xaml", UriKind.Relative) };
					CurrentTheme = SysTheme.Aero2;
					break;
				case SysTheme.AeroLite:
					dictionaryValue = new ResourceDictionary() { Source = new($"Themes/Default.AeroLite.xaml", UriKind.Relative) };
					CurrentTheme = SysTheme.AeroLite;
					break;
				case SysTheme.Royale:
					dictionaryValue = new ResourceDictionary() { Source = new($"Themes/Default.Royale.xaml", UriKind.Relative) };
					CurrentTheme = SysTheme.Royale;
					break;
				case SysTheme.Luna:
					dictionaryValue = new ResourceDictionary() { Source = new($"Themes/Default.Luna.xaml", UriKind.Relative) };
					CurrentTheme = SysTheme.Luna;
					break;
				case SysTheme.Zune:
					dictionaryValue = new ResourceDictionary() { Source = new($"Themes/Default.Zune.xaml", UriKind.Relative) };
					CurrentTheme = SysTheme.Zune;
					break;
			}

			// A relative Uri keeps its text in OriginalString, so the current theme is found by
			// prefix, whichever variant it is.
			dictionaryToRemove = Current.Resources.MergedDictionaries.Where(d => d.Source != null && d.Source.OriginalString.StartsWith("Themes/Default.")).FirstOrDefault();

			if (dictionaryToRemove != null)
			{
				// Inserting at the old index keeps the dictionary order, which matters because WPF
				// resolves a duplicate key from the last merged dictionary that defines it.
				int index = Current.Resources.MergedDictionaries.IndexOf(dictionaryToRemove);
				Current.Resources.MergedDictionaries.Remove(dictionaryToRemove);
				Current.Resources.MergedDictionaries.Insert(index, dictionaryValue);
			}
			else
			{
				// First application of a theme: no earlier theme dictionary exists, so the new one
				// is appended.
				Current.Resources.MergedDictionaries.Add(dictionaryValue);
			}
		}

		/// <summary>
		/// Call once the main window has loaded; from then on, visual style changes are handled.
		/// </summary>
		public static void CompleteWindowLoad()
		{
			IsMainWindowLoaded = true;
		}

		private void SystemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
		{
			// UserPreferenceChanged fires for many categories, so only VisualStyle changes after
			// the window has loaded are considered.
			if (e.Category == UserPreferenceCategory.VisualStyle && IsMainWindowLoaded)
			{
				if (ThemeInfo.GetCurrentTheme() != App.CurrentTheme)
				{
					SetOSTheme();
				}
			}
		}

		/// <summary>
		/// Raised by the Language setter after the localization dictionaries have been swapped.
		/// </summary>
		public static event EventHandler? LanguageChanged;

		public static CultureInfo Language
		{
			get
			{
				// The language is the current thread's UI culture, so reading it on another thread
				// can give a different value.
				return System.Threading.Thread.CurrentThread.CurrentUICulture;
			}
			set
			{
				if (value == null) throw new ArgumentNullException("value");
				// CultureInfo does not overload ==, so this is a reference comparison: a new
				// CultureInfo("en-US") object still goes through the swap even if the current
				// culture is en-US.
				if (value == System.Threading.Thread.CurrentThread.CurrentUICulture) return;

				// Set the language.
				System.Threading.Thread.CurrentThread.CurrentUICulture = value;
				List<ResourceDictionary> dictionaryList = new();
				// Only "ru-RU" selects the suffixed files. Any other name, including "en-US" or
				// "de-DE", loads the unsuffixed defaults, for example Localization/Buttons.xaml.
				switch (value.Name)
				{
					case "ru-RU":
						dictionaryList.Add(new() { Source = new Uri($"Localization/Buttons.{value.Name}.xaml", UriKind.Relative) });
						dictionaryList.Add(new() { Source = new Uri($"Localization/Menu.{value.Name}.xaml", UriKind.Relative) });
						dictionaryList.Add(new() { Source = new Uri($"Localization/MainWindow.{value.Name}.xaml", UriKind.Relative) });
						dictionaryList.Add(new() { Source = new Uri($"Localization/AboutWindow.{value.Name}.xaml", UriKind.Relative) });
						dictionaryList.Add(new() { Source = new Uri($"Localization/SettingsWindow.{value.Name}.xaml", UriKind.Relative) });
						dictionaryList.Add(new() { Source = new Uri($"Localization/FontWindow.{value.Name}.xaml", UriKind.Relative) });
						dictionaryList.Add(new() { Source = new Uri($"Localization/CryptographerWindow.{value.Name}.xaml", UriKind.Relative) });
						dictionaryList.Add(new() { Source = new Uri($"Localization/FindWindow.{value.Name}.xaml", UriKind.Relative) });
						dictionaryList.Add(new() { Source = new Uri($"Localization/ReplaceWindow.{value.Name}.xaml", UriKind.Relative) });
						dictionaryList.Add(new() { Source = new Uri($"Localization/HelpWindow.{value.Name}.xaml", UriKind.Relative) });
						break;
					default:
						// Default language: en-US
						dictionaryList.Add(new() { Source = new Uri("Localization/Buttons.xaml", UriKind.Relative) });
						dictionaryList.Add(new() { Source = new Uri("Localization/Menu.xaml", UriKind.Relative) });
						dictionaryList.Add(new() { Source = new Uri("Localization/MainWindow.xaml", UriKind.Relative) });
						dictionaryList.Add(new() { Source = new Uri("Localization/AboutWindow.xaml", UriKind.Relative) });
						dictionaryList.Add(new() { Source = new Uri("Localization/SettingsWindow.xaml", UriKind.Relative) });
						dictionaryList.Add(new() { Source = new Uri("Localization/FontWindow.xaml", UriKind.Relative) });
						dictionaryList.Add(new() { Source = new Uri("Localization/CryptographerWindow.xaml", UriKind.Relative) });
						dictionaryList.Add(new() { Source = new Uri("Localization/FindWindow.xaml", UriKind.Relative) });
						dictionaryList.Add(new() { Source = new Uri("Localization/ReplaceWindow.xaml", UriKind.Relative) });
						dictionaryList.Add(new() { Source = new Uri("Localization/HelpWindow.xaml", UriKind.Relative) });
						break;
				}
				List<ResourceDictionary> dictionaryToRemove = new();
				// Each prefix ends with a dot, so "Localization/Buttons." matches both
				// Buttons.xaml and Buttons.ru-RU.xaml. These ten lines must follow the same order
				// as dictionaryList, because the loop pairs them by index.
				dictionaryToRemove.Add(Current.Resources.MergedDictionaries.Where(d => d.Source != null && d.Source.OriginalString.StartsWith("Localization/Buttons.")).First());
				dictionaryToRemove.Add(Current.Resources.MergedDictionaries.Where(d => d.Source != null && d.Source.OriginalString.StartsWith("Localization/Menu.")).First());
				dictionaryToRemove.Add(Current.Resources.MergedDictionaries.Where(d => d.Source != null && d.Source.OriginalString.StartsWith("Localization/MainWindow.")).First());
				dictionaryToRemove.Add(Current.Resources.MergedDictionaries.Where(d => d.Source != null && d.Source.OriginalString.StartsWith("Localization/AboutWindow.")).First());
				dictionaryToRemove.Add(Current.Resources.MergedDictionaries.Where(d => d.Source != null && d.Source.OriginalString.StartsWith("Localization/SettingsWindow.")).First());
				dictionaryToRemove.Add(Current.Resources.MergedDictionaries.Where(d => d.Source != null && d.Source.OriginalString.StartsWith("Localization/FontWindow.")).First());
				dictionaryToRemove.Add(Current.Resources.MergedDictionaries.Where(d => d.Source != null && d.Source.OriginalString.StartsWith("Localization/CryptographerWindow.")).First());
				dictionaryToRemove.Add(Current.Resources.MergedDictionaries.Where(d => d.Source != null && d.Source.OriginalString.StartsWith("Localization/FindWindow.")).First());
				dictionaryToRemove.Add(Current.Resources.MergedDictionaries.Where(d => d.Source != null && d.Source.OriginalString.StartsWith("Localization/ReplaceWindow.")).First());
				dictionaryToRemove.Add(Current.Resources.MergedDictionaries.Where(d => d.Source != null && d.Source.OriginalString.StartsWith("Localization/HelpWindow.")).First());
				// Example: at i = 0 the loaded Buttons dictionary is replaced in place by
				// dictionaryList[0], such as Localization/Buttons.ru-RU.xaml. This keeps the
				// relative order of all merged dictionaries unchanged.
				for (int i = 0; i < dictionaryToRemove.Count; i++)
				{
					if (dictionaryToRemove[i] != null)
					{
						int index = Current.Resources.MergedDictionaries.IndexOf(dictionaryToRemove[i]);
						Current.Resources.MergedDictionaries.Remove(dictionaryToRemove[i]);
						Current.Resources.MergedDictionaries.Insert(index, dictionaryList[i]);
					}
					else
					{
						Current.Resources.MergedDictionaries.Add(dictionaryList[i]);
					}
				}

				// Call an event so that other parts such as our main window. (which contains XAML that can't update on its own at runtime) can update.
				LanguageChanged.Invoke(Current, new EventArgs());
			}
		}

		private void Application_LoadCompleted(object sender, System.Windows.Navigation.NavigationEventArgs e)
		{

		}

		/// <summary>
		/// The constructor attaches this handler to the static LanguageChanged event, so the event
		/// has at least one subscriber when the setter invokes it.
		/// </summary>
		private void App_LanguageChanged(object sender, EventArgs e)
		{
		}

		private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
		}
	}
}
