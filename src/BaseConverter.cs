/*
 * Each kind of item has its own virtual Convert overload, and the overload is chosen at compile
 * time from the static type of the item argument. A subclass overrides only the kinds it supports.
 */
using PrinoVex.Web.DataProvider;
using System;

namespace PrinoVex.Web.MigrationHandler.Converter
{
    /// <summary>
    /// One Convert per kind of item; a converter overrides those it handles, and the others throw
    /// NotSupportedException.
    /// </summary>
    public abstract class BaseConverter
    {
        public virtual FolderItem Convert(FolderItem SourceFolderItem, ConverterParam ConverterParam)
        {
            // GetType() gives the runtime subclass, so the message names the concrete converter
            // rather than BaseConverter.
            throw new NotSupportedException(GetType().Name + " does not convert folders");
        }

        public virtual CalendarItem Convert(CalendarItem SourceCalendarItem, ConverterParam ConverterParam)
        {
            throw new NotSupportedException(GetType().Name + " does not convert calendar items");
        }

        public virtual EmailItem Convert(EmailItem SourceEmailItem, ConverterParam ConverterParam)
        {
            throw new NotSupportedException(GetType().Name + " does not convert emails");
        }

        public virtual ContactItem Convert(ContactItem SourceContactItem, ConverterParam ConverterParam)
        {
            throw new NotSupportedException(GetType().Name + " does not convert contacts");
        }
    }
}
