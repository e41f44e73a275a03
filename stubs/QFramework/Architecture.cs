// Stand-in for QFramework's architecture (v1.0 style): Architecture<T>, models, systems, utilities, commands,
// the type event system and BindableProperty<T>.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QFramework
{
    public interface IArchitecture
    {
        void RegisterSystem<T>(T system) where T : ISystem;
        void RegisterModel<T>(T model) where T : IModel;
        void RegisterUtility<T>(T utility) where T : IUtility;
        T GetSystem<T>() where T : class, ISystem;
        T GetModel<T>() where T : class, IModel;
        T GetUtility<T>() where T : class, IUtility;
        void SendCommand<T>() where T : ICommand, new();
        void SendCommand<T>(T command) where T : ICommand;
        void SendEvent<T>() where T : new();
        void SendEvent<T>(T e);
        IUnRegister RegisterEvent<T>(Action<T> onEvent);
        void UnRegisterEvent<T>(Action<T> onEvent);
    }

    public abstract class Architecture<T> : IArchitecture where T : Architecture<T>, new()
    {
        bool mInited;
        readonly List<IModel> mModels = new List<IModel>();
        readonly List<ISystem> mSystems = new List<ISystem>();
        readonly Dictionary<Type, object> mContainer = new Dictionary<Type, object>();
        readonly TypeEventSystem mEvents = new TypeEventSystem();

        static T mArchitecture;

        /// <summary>The one architecture; the first access runs Init, then the OnInit of every registered model and system.</summary>
        public static IArchitecture Interface
        {
            get
            {
                if (mArchitecture == null) MakeSureArchitecture();
                return mArchitecture;
            }
        }

        static void MakeSureArchitecture()
        {
            mArchitecture = new T();
            // This stub has no OnRegisterPatch hook, unlike QFramework's Architecture, which
            // invokes it after Init and before the models and systems initialize, so nothing
            // outside Init can add registrations at that point.
            mArchitecture.Init();
            foreach (var model in mArchitecture.mModels) model.Init();
            mArchitecture.mModels.Clear();
            foreach (var system in mArchitecture.mSystems) system.Init();
            mArchitecture.mSystems.Clear();
            mArchitecture.mInited = true;
        }

        protected abstract void Init();

        public void RegisterSystem<TSystem>(TSystem system) where TSystem : ISystem
        {
            system.SetArchitecture(this);
            mContainer[typeof(TSystem)] = system;
            if (mInited) system.Init(); else mSystems.Add(system);
        }

        public void RegisterModel<TModel>(TModel model) where TModel : IModel
        {
            model.SetArchitecture(this);
            mContainer[typeof(TModel)] = model;
            if (mInited) model.Init(); else mModels.Add(model);
        }

        public void RegisterUtility<TUtility>(TUtility utility) where TUtility : IUtility => mContainer[typeof(TUtility)] = utility;

        TGet Get<TGet>() where TGet : class => mContainer.TryGetValue(typeof(TGet), out var o) ? o as TGet : null;
        public TSystem GetSystem<TSystem>() where TSystem : class, ISystem => Get<TSystem>();
        public TModel GetModel<TModel>() where TModel : class, IModel => Get<TModel>();
        public TUtility GetUtility<TUtility>() where TUtility : class, IUtility => Get<TUtility>();

        public void SendCommand<TCommand>() where TCommand : ICommand, new() => SendCommand(new TCommand());
        public void SendCommand<TCommand>(TCommand command) where TCommand : ICommand
        {
            command.SetArchitecture(this);
            command.Execute();
        }

        public void SendEvent<TEvent>() where TEvent : new() => mEvents.Send<TEvent>();
        public void SendEvent<TEvent>(TEvent e) => mEvents.Send(e);
        public IUnRegister RegisterEvent<TEvent>(Action<TEvent> onEvent) => mEvents.Register(onEvent);
        public void UnRegisterEvent<TEvent>(Action<TEvent> onEvent) => mEvents.UnRegister(onEvent);
    }

    public interface IBelongToArchitecture { IArchitecture GetArchitecture(); }
    public interface ICanSetArchitecture { void SetArchitecture(IArchitecture architecture); }
    public interface ICanGetModel : IBelongToArchitecture { }
    public interface ICanGetSystem : IBelongToArchitecture { }
    public interface ICanGetUtility : IBelongToArchitecture { }
    public interface ICanSendCommand : IBelongToArchitecture { }
    public interface ICanSendEvent : IBelongToArchitecture { }
    public interface ICanRegisterEvent : IBelongToArchitecture { }

    public interface IController : ICanSendCommand, ICanGetSystem, ICanGetModel, ICanGetUtility, ICanRegisterEvent { }
    public interface IUtility { }

    public interface IModel : ICanSetArchitecture, ICanGetUtility, ICanSendEvent { void Init(); }
    public interface ISystem : ICanSetArchitecture, ICanGetModel, ICanGetUtility, ICanGetSystem, ICanRegisterEvent, ICanSendEvent { void Init(); }
    public interface ICommand : ICanSetArchitecture, ICanGetModel, ICanGetSystem, ICanGetUtility, ICanSendEvent, ICanSendCommand { void Execute(); }

    public abstract class AbstractModel : IModel
    {
        IArchitecture mArchitecture;
        IArchitecture IBelongToArchitecture.GetArchitecture() => mArchitecture;
        void ICanSetArchitecture.SetArchitecture(IArchitecture architecture) => mArchitecture = architecture;
        void IModel.Init() => OnInit();
        protected T GetUtility<T>() where T : class, IUtility => mArchitecture.GetUtility<T>();
        protected abstract void OnInit();
    }

    public abstract class AbstractSystem : ISystem
    {
        IArchitecture mArchitecture;
        IArchitecture IBelongToArchitecture.GetArchitecture() => mArchitecture;
        void ICanSetArchitecture.SetArchitecture(IArchitecture architecture) => mArchitecture = architecture;
        void ISystem.Init() => OnInit();
        protected abstract void OnInit();
    }

    public abstract class AbstractCommand : ICommand
    {
        IArchitecture mArchitecture;
        IArchitecture IBelongToArchitecture.GetArchitecture() => mArchitecture;
        void ICanSetArchitecture.SetArchitecture(IArchitecture architecture) => mArchitecture = architecture;
        void ICommand.Execute() => OnExecute();
        protected abstract void OnExecute();
    }

    public static class CanGetModelExtension
    {
        public static T GetModel<T>(this ICanGetModel self) where T : class, IModel => self.GetArchitecture().GetModel<T>();
    }

    public static class CanGetSystemExtension
    {
        public static T GetSystem<T>(this ICanGetSystem self) where T : class, ISystem => self.GetArchitecture().GetSystem<T>();
    }

    public static class CanGetUtilityExtension
    {
        public static T GetUtility<T>(this ICanGetUtility self) where T : class, IUtility => self.GetArchitecture().GetUtility<T>();
    }

    public static class CanSendCommandExtension
    {
        public static void SendCommand<T>(this ICanSendCommand self) where T : ICommand, new() => self.GetArchitecture().SendCommand<T>();
        public static void SendCommand<T>(this ICanSendCommand self, T command) where T : ICommand => self.GetArchitecture().SendCommand(command);
    }

    public static class CanSendEventExtension
    {
        public static void SendEvent<T>(this ICanSendEvent self) where T : new() => self.GetArchitecture().SendEvent<T>();
        public static void SendEvent<T>(this ICanSendEvent self, T e) => self.GetArchitecture().SendEvent(e);
    }

    public static class CanRegisterEventExtension
    {
        public static IUnRegister RegisterEvent<T>(this ICanRegisterEvent self, Action<T> onEvent) => self.GetArchitecture().RegisterEvent(onEvent);
        public static void UnRegisterEvent<T>(this ICanRegisterEvent self, Action<T> onEvent) => self.GetArchitecture().UnRegisterEvent(onEvent);
    }

    public interface IUnRegister { void UnRegister(); }

    public class CustomUnRegister : IUnRegister
    {
        Action mOnUnRegister;
        public CustomUnRegister(Action onUnRegister) { mOnUnRegister = onUnRegister; }
        public void UnRegister() { mOnUnRegister?.Invoke(); mOnUnRegister = null; }
    }

    /// <summary>Events by type: Send calls every handler registered for that type, in registration order.</summary>
    public class TypeEventSystem
    {
        readonly Dictionary<Type, Delegate> mEvents = new Dictionary<Type, Delegate>();

        public void Send<T>() where T : new() => Send(new T());
        public void Send<T>(T e)
        {
            if (mEvents.TryGetValue(typeof(T), out var d)) ((Action<T>)d)?.Invoke(e);
        }

        public IUnRegister Register<T>(Action<T> onEvent)
        {
            mEvents.TryGetValue(typeof(T), out var d);
            mEvents[typeof(T)] = Delegate.Combine(d, onEvent);
            return new CustomUnRegister(() => UnRegister(onEvent));
        }

        public void UnRegister<T>(Action<T> onEvent)
        {
            if (mEvents.TryGetValue(typeof(T), out var d)) mEvents[typeof(T)] = Delegate.Remove(d, onEvent);
        }
    }

    /// <summary>Runs the registered unregisters when its GameObject is destroyed.</summary>
    public class UnRegisterOnDestroyTrigger : MonoBehaviour
    {
        readonly HashSet<IUnRegister> mUnRegisters = new HashSet<IUnRegister>();
        public void AddUnRegister(IUnRegister unRegister) => mUnRegisters.Add(unRegister);
        void OnDestroy()
        {
            foreach (var u in mUnRegisters) u.UnRegister();
            mUnRegisters.Clear();
        }
    }

    public static class UnRegisterExtension
    {
        public static IUnRegister UnRegisterWhenGameObjectDestroyed(this IUnRegister self, GameObject gameObject)
        {
            var trigger = gameObject.GetComponent<UnRegisterOnDestroyTrigger>() ?? gameObject.AddComponent<UnRegisterOnDestroyTrigger>();
            trigger.AddUnRegister(self);
            return self;
        }
    }

    public class BindableProperty<T>
    {
        public BindableProperty(T defaultValue = default) { mValue = defaultValue; }

        protected T mValue;
        Action<T> mOnValueChanged = v => { };

        /// <summary>Setting a different value calls every registered handler with it.</summary>
        public T Value
        {
            get => mValue;
            set
            {
                if (value == null && mValue == null) return;
                if (value != null && value.Equals(mValue)) return;
                mValue = value;
                mOnValueChanged?.Invoke(value);
            }
        }

        public IUnRegister Register(Action<T> onValueChanged)
        {
            mOnValueChanged += onValueChanged;
            return new CustomUnRegister(() => UnRegister(onValueChanged));
        }

        public IUnRegister RegisterWithInitValue(Action<T> onValueChanged)
        {
            onValueChanged(mValue);
            return Register(onValueChanged);
        }

        public void UnRegister(Action<T> onValueChanged) => mOnValueChanged -= onValueChanged;

        public static implicit operator T(BindableProperty<T> property) => property.Value;
        public override string ToString() => Value?.ToString();
    }
}
