// Stand-in for UniRx (Reactive Extensions for Unity), which no registry serves: the members the
// scripts call, written from their calls. The operator work is handed to System.Reactive; Timer and
// Interval run on the engine stand-in's scaled clock, so a pause (timeScale 0) holds them.
extern alias rx;

using System;
using System.Collections.Generic;
using rx::System.Reactive.Concurrency;
using rx::System.Reactive.Subjects;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.UI;
using Rx = rx::System.Reactive.Linq.Observable;

namespace UniRx
{
    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }

    public static class Observable
    {
        public static IObservable<long> Timer(TimeSpan dueTime) => Rx.Timer(dueTime, EngineClock.Instance);
        public static IObservable<long> Interval(TimeSpan period) => Rx.Interval(period, EngineClock.Instance);
        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) => Rx.Where(source, predicate);
        public static IObservable<T> Take<T>(this IObservable<T> source, int count) => Rx.Take(source, count);
        public static IObservable<T> DistinctUntilChanged<T>(this IObservable<T> source) => Rx.DistinctUntilChanged(source);
        public static IObservable<T> DistinctUntilChanged<T, TKey>(this IObservable<T> source, Func<T, TKey> keySelector) => Rx.DistinctUntilChanged(source, keySelector);
        public static IObservable<T> AsObservable<T>(this IObservable<T> source) => Rx.AsObservable(source);

        /// <summary>Completes when the target's object is destroyed.</summary>
        public static IObservable<T> TakeUntilDestroy<T>(this IObservable<T> source, Component target)
        {
            return Rx.TakeUntil(source, ObservableTrigger.Of(target).Destroyed);
        }

        public static IObservable<Unit> OnClickAsObservable(this Button button)
        {
            return Rx.Create<Unit>(observer =>
            {
                UnityEngine.Events.UnityAction call = () => observer.OnNext(Unit.Default);
                button.onClick.AddListener(call);
                return () => button.onClick.RemoveListener(call);
            });
        }
    }

    public static class ObservableExtensions
    {
        /// <summary>An exception from the observer or the chain is logged, as Unity logs it.</summary>
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new Observer<T>(onNext));
        }

        private sealed class Observer<T> : IObserver<T>
        {
            private readonly Action<T> _onNext;

            public Observer(Action<T> onNext)
            {
                _onNext = onNext;
            }

            public void OnNext(T value)
            {
                try
                {
                    _onNext(value);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }

            public void OnError(Exception error)
            {
                Debug.LogException(error);
            }

            public void OnCompleted()
            {
            }
        }
    }

    public static class DisposableExtensions
    {
        /// <summary>Disposed when the component's object is destroyed, at once if it already is.</summary>
        public static T AddTo<T>(this T disposable, Component component) where T : IDisposable
        {
            if (component == null)
            {
                disposable.Dispose();
                return disposable;
            }
            ObservableTrigger.Of(component).Destroyed.Subscribe(_ => disposable.Dispose());
            return disposable;
        }
    }

    /// <summary>A subscriber gets the current value at once; setting an equal value raises nothing.</summary>
    public class ReactiveProperty<T> : IObservable<T>
    {
        private readonly BehaviorSubject<T> _subject;

        public ReactiveProperty() : this(default(T))
        {
        }

        public ReactiveProperty(T initialValue)
        {
            _subject = new BehaviorSubject<T>(initialValue);
        }

        public T Value
        {
            get { return _subject.Value; }
            set
            {
                if (!EqualityComparer<T>.Default.Equals(_subject.Value, value))
                {
                    _subject.OnNext(value);
                }
            }
        }

        /// <summary>Raises the value even when it equals the current one.</summary>
        public void SetValueAndForceNotify(T value)
        {
            _subject.OnNext(value);
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            return _subject.Subscribe(observer);
        }
    }

    public class BoolReactiveProperty : ReactiveProperty<bool>
    {
        public BoolReactiveProperty(bool initialValue) : base(initialValue)
        {
        }
    }

    /// <summary>UniRx's main-thread clock: scaled game time, moved on by the frame loop.</summary>
    internal sealed class EngineClock : VirtualTimeScheduler<double, double>
    {
        internal static readonly EngineClock Instance = new EngineClock();

        private EngineClock() : base(0d, Comparer<double>.Default)
        {
        }

        internal static void Advance(double time)
        {
            Instance.AdvanceTo(Math.Max(time, Instance.Clock));
        }

        protected override double Add(double absolute, double relative) => absolute + relative;
        protected override DateTimeOffset ToDateTimeOffset(double absolute) => DateTimeOffset.UnixEpoch.AddSeconds(absolute);
        protected override double ToRelative(TimeSpan timeSpan) => timeSpan.TotalSeconds;
    }
}

namespace UniRx.Triggers
{
    public static class ObservableTriggerExtensions
    {
        /// <summary>Once per Update of the component's object while it is active; completes when it is destroyed.</summary>
        public static IObservable<Unit> UpdateAsObservable(this Component component)
        {
            return ObservableTrigger.Of(component).Updated;
        }
    }

    /// <summary>The component UniRx adds to an object to watch its Update and OnDestroy.</summary>
    public class ObservableTrigger : MonoBehaviour
    {
        private readonly Subject<Unit> _updated = new Subject<Unit>();

        private readonly AsyncSubject<Unit> _onDestroy = new AsyncSubject<Unit>();

        internal IObservable<Unit> Updated => _updated;

        /// <summary>Raises once at the destruction, and at once to a late subscriber.</summary>
        internal IObservable<Unit> Destroyed => _onDestroy;

        internal static ObservableTrigger Of(Component component)
        {
            return component.GetComponent<ObservableTrigger>() ?? component.gameObject.AddComponent<ObservableTrigger>();
        }

        private void Update()
        {
            _updated.OnNext(Unit.Default);
        }

        private void OnDestroy()
        {
            _onDestroy.OnNext(Unit.Default);
            _onDestroy.OnCompleted();
            _updated.OnCompleted();
        }
    }
}
