/*
 * Builds the whole state machine for one PhotonServer at construction. It creates one instance of
 * each state and strategy, registers each under its runtime type, and gives each state its own
 * strategy list. Strategies are shared per configuration, so the AuthenticationStrategy used by
 * the Connected state is the same object GetStrategy returns, with its remembered login intact.
 * Lookups by type or by StateType log an error and return null when nothing matches.
 */
using System;
using System.Collections.Generic;

namespace renbeMex.iPet.Client.Networking
{
    public class StatesConfiguration
    {
        PhotonServer server;
        /// <summary>
        /// Keyed by concrete type, so GetStrategy&lt;T&gt; finds an entry only for the exact class
        /// registered below.
        /// </summary>
        Dictionary<Type, Strategy> strategies = new Dictionary<Type, Strategy>();
        Dictionary<Type, State> states = new Dictionary<Type, State>();

        public StatesConfiguration(PhotonServer photonServer)
        {
            server = photonServer;
            Initialize();
        }

        private void Initialize()
        {
            #region States Creation
            AuthenticatedState authenticatedState = new AuthenticatedState(server);
            ConnectedState connectedState = new ConnectedState(server);
            DisconnectedState disconnectedState = new DisconnectedState(server);
            SynchronizedState synchronizedState = new SynchronizedState(server);

            states.Add(authenticatedState.GetType(), authenticatedState);
            states.Add(connectedState.GetType(), connectedState);
            states.Add(disconnectedState.GetType(), disconnectedState);
            states.Add(synchronizedState.GetType(), synchronizedState);
            #endregion

            #region Strategies Creation
            ProfileSetupStrategy profileSetupStrategy = new ProfileSetupStrategy(server);
            AuthenticationStrategy authenticationStrategy = new AuthenticationStrategy(server);
            DisconnectedStrategy disconectedStrategy = new DisconnectedStrategy(server);
            CommonAuthorisedStrategy authorisedStrategy = new CommonAuthorisedStrategy(server);
            SynchronizationStrategy synchronizeStrategy = new SynchronizationStrategy(server);
            BattleStrategy battleStrategy = new BattleStrategy(server);
            LabStrategy labStrategy = new LabStrategy(server);
            ShopStrategy shopStrategy = new ShopStrategy(server);
            PetUpdateStrategy updateStrategy = new PetUpdateStrategy(server);
            TrainingStrategy trainingStrategy = new TrainingStrategy(server);

            strategies.Add(profileSetupStrategy.GetType(), profileSetupStrategy);
            strategies.Add(authenticationStrategy.GetType(), authenticationStrategy);
            strategies.Add(disconectedStrategy.GetType(), disconectedStrategy);
            strategies.Add(authorisedStrategy.GetType(), authorisedStrategy);
            strategies.Add(synchronizeStrategy.GetType(), synchronizeStrategy);
            strategies.Add(battleStrategy.GetType(), battleStrategy);
            strategies.Add(labStrategy.GetType(), labStrategy);
            strategies.Add(shopStrategy.GetType(), shopStrategy);
            strategies.Add(updateStrategy.GetType(), updateStrategy);
            strategies.Add(trainingStrategy.GetType(), trainingStrategy);
            #endregion

            #region State Strategies Configuration
            // This mapping decides who receives responses. For example, a Login response reaches
            // AuthenticationStrategy only while the Connected state is current. Synchronized
            // combines the shared authorised strategy with the feature strategies.
            disconnectedState.SetStrategies(new Strategy[] { disconectedStrategy });
            connectedState.SetStrategies(new Strategy[] { authenticationStrategy });
            authenticatedState.SetStrategies(new Strategy[] { profileSetupStrategy, synchronizeStrategy });
            synchronizedState.SetStrategies(new Strategy[] { authorisedStrategy, battleStrategy, labStrategy, shopStrategy, updateStrategy, trainingStrategy });
            #endregion
        }

        /// <summary>
        /// Exact-type lookup; returns null after logging when the type is not one of the states
        /// created above.
        /// </summary>
        public T GetState<T>() where T : State
        {
            if (states.ContainsKey(typeof(T)))
            {
                return states[typeof(T)] as T;
            }
            UnityEngine.Debug.LogError("This state is not supported.");
            return default(T);
        }

        /// <summary>
        /// Linear scan comparing each state's StateType and returning the first match; an unmatched
        /// value gives null.
        /// </summary>
        public State GetState(StateType stateType)
        {
            foreach (var state in states.Values)
            {
                if (state.StateType == stateType)
                    return state;
            }
            UnityEngine.Debug.LogError("This state is not supported.");
            return null;
        }

        /// <summary>
        /// Same exact-type rule as GetState&lt;T&gt;. A base type such as Strategy or
        /// AuthorisedStrategy never matches.
        /// </summary>
        public T GetStrategy<T>() where T : Strategy
        {
            if (strategies.ContainsKey(typeof(T)))
            {
                return strategies[typeof(T)] as T;
            }
            UnityEngine.Debug.LogError("This strategy is not supported.");
            return default(T);
        }
    }
}
